using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using InfoSvc.Data;
using InfoSvc.Data.WPP;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The requests ServiceClient makes, with the data classes as its JSON contract, against the
    /// info service stand-in, seeded anew for each test.
    /// </summary>
    public class InfoServiceTests : IDisposable
    {
        private readonly WebApplicationFactory<Program> service = new WebApplicationFactory<Program>();
        private readonly HttpClient client;

        public InfoServiceTests()
        {
            client = service.CreateClient();
        }

        public void Dispose()
        {
            service.Dispose();
        }

        private Order[] GetOrders(OrderQuery oq)
        {
            string jsonQuery = JsonConvert.SerializeObject(oq);
            string text = client.GetStringAsync("infoservice/wpp/order?query=" + Uri.EscapeDataString(jsonQuery)).Result;
            return JsonConvert.DeserializeObject<Order[]>(text);
        }

        private InvokeResponse Send(HttpMethod method, string url, string json)
        {
            var request = new HttpRequestMessage(method, "infoservice/" + url)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/x-www-form-urlencoded")
            };
            string text = client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            return JsonConvert.DeserializeObject<InvokeResponse>(text);
        }

        private static OrderQuery Query(Action<OrderQuery> set)
        {
            var query = new OrderQuery { Page = 1, ResPerPage = 50 };
            set(query);
            return query;
        }

        private static DateGroup[] Day(DateType type, int year, int month, int day)
        {
            var date = new DateTime(year, month, day);
            return new[] { new DateGroup { StartDate = date, EndDate = date, DateType = type } };
        }

        public static TheoryData<OrderQuery, string> Searches => new TheoryData<OrderQuery, string>
        {
            { Query(q => { }), "38625 123446204 123438212 123435305 123419213" },
            { Query(q => { q.Page = 2; q.ResPerPage = 2; }), "123438212 123435305" },
            { Query(q => { q.ShipName = "first LAST"; q.Phone = "3997"; }), "123435305" },
            { Query(q => q.BillName = "Nobody"), "" },
            { Query(q => q.OrderNumber = 38625), "38625" },
            { Query(q => q.PackageNumber = 59108), "123438212" },
            { Query(q => { q.Complete = false; q.Cancelled = false; q.Multibox = false; q.Boxed = true; }), "123446204 123438212 123435305 123419213" },
            { Query(q => q.Dates = Day(DateType.PACKAGE_BOXED, 2012, 8, 25)), "123438212 123435305 123419213" },
            { Query(q => q.Dates = Day(DateType.ORDER_CREATION, 2012, 10, 30)), "38625" },
            { Query(q => q.Dates = Day(DateType.ORDER_PROCESS, 2012, 7, 14).Concat(Day(DateType.ORDER_TRANSACTION, 2012, 8, 24)).ToArray()), "" },
        };

        [Theory]
        [MemberData(nameof(Searches))]
        public void SearchFiltersByTheQueryAndPages(OrderQuery query, string orderNumbers)
        {
            Assert.Equal(orderNumbers, string.Join(" ", GetOrders(query).Select(o => o.OrderNumber)));
        }

        [Fact]
        public void ASavedPickupShowsInASearchByPickupDate()
        {
            Order order = GetOrders(Query(q => q.OrderNumber = 123446204)).Single();
            order.Packages[0].Complete = true;
            order.Packages[0].CustomerIdentifier = "GS_123";

            InvokeResponse response = Send(HttpMethod.Put, "wpp/order", JsonConvert.SerializeObject(order));

            Assert.Equal(InvokeResponseCode.INVOKE_OK, response.ResponseCode);
            Assert.Equal("2", response.ID);
            DateTime today = DateTime.Today;
            Order saved = GetOrders(Query(q => q.Dates = Day(DateType.PACKAGE_PICKUP, today.Year, today.Month, today.Day))).Single();
            Assert.Equal("GS_123", saved.Packages[0].CustomerIdentifier);
        }

        [Fact]
        public void UpdatePackageReplacesThePackage()
        {
            Package package = GetOrders(Query(q => q.PackageNumber = 59061)).Single().Packages[0];
            package.Complete = true;

            InvokeResponse response = Send(HttpMethod.Put, "wpp/package", JsonConvert.SerializeObject(package));

            Assert.Equal(InvokeResponseCode.INVOKE_OK, response.ResponseCode);
            Assert.Equal("5", response.ID);
            Package saved = GetOrders(Query(q => q.PackageNumber = 59061)).Single().Packages[0];
            Assert.True(saved.Complete);
            Assert.NotNull(saved.PackagePickupDate);
        }

        [Theory]
        [InlineData("wpp/order", "{\"OrderID\":99}", InvokeResponseCode.INVOKE_INFO_ERROR)]
        [InlineData("wpp/package", "{\"PackageID\":99}", InvokeResponseCode.INVOKE_INFO_ERROR)]
        [InlineData("wpp/order", "not an order", InvokeResponseCode.INVOKE_DESERIALIZATION_ERROR)]
        [InlineData("wpp/package", "", InvokeResponseCode.INVOKE_NULL_INPUT_ERROR)]
        public void AnUpdateThatCannotBeMadeAnswersAnError(string url, string body, InvokeResponseCode code)
        {
            InvokeResponse response = Send(HttpMethod.Put, url, body);

            Assert.Equal(code, response.ResponseCode);
            Assert.NotEmpty(response.ErrorMessage);
        }

        [Fact]
        public void BatchClearLeavesOutOrdersCompletedInTheRange()
        {
            DateGroup range = Day(DateType.BATCH_CLEAR, 2013, 1, 8)[0];

            InvokeResponse response = Send(HttpMethod.Post, "wpp/clear", JsonConvert.SerializeObject(range));

            Assert.Equal(InvokeResponseCode.INVOKE_OK, response.ResponseCode);
            Assert.Equal("1", response.ID);
            Assert.Empty(GetOrders(Query(q => q.OrderNumber = 38625)));
            Assert.Equal(4, GetOrders(Query(q => { })).Length);
        }
    }
}
