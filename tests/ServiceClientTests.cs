/*
 * Drives the console's static ServiceClient calls over HTTP against the in-memory service and
 * checks each change through what a later search returns, so every test runs on a freshly seeded
 * list.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows;
using InfoSvc.Data;
using InfoSvc.Data.WPP;
using Microsoft.AspNetCore.Mvc.Testing;
using WPP_Console;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The console's ServiceClient against the info service stand-in, started for each test on the
    /// port of service_address in App.config and seeded anew. One class, so two servers never
    /// share the port.
    /// </summary>
    public class ServiceClientTests : IDisposable
    {
        private readonly WebApplicationFactory<Program> service = new WebApplicationFactory<Program>();

        public ServiceClientTests()
        {
            // ServiceClient reads the same address, so the server must listen on that port and be
            // started before any call.
            service.UseKestrel(new Uri(ConfigurationManager.AppSettings["service_address"]).Port);
            service.StartServer();
        }

        public void Dispose()
        {
            service.Dispose();
        }

        private static OrderQuery Query(Action<OrderQuery> set)
        {
            // The service skips (Page - 1) * ResPerPage results and takes ResPerPage, so page 1 of
            // 50 starts at the first match; with Page 2 and ResPerPage 2 below, it skips two and
            // returns the third and fourth.
            var query = new OrderQuery { Page = 1, ResPerPage = 50 };
            set(query);
            return query;
        }

        private static DateGroup Day(DateType type, DateTime date)
        {
            // The service counts both ends of a range, so equal start and end dates select that
            // one day.
            return new DateGroup { StartDate = date, EndDate = date, DateType = type };
        }

        [Fact]
        public void SearchFindsByOrderNumberAndNameAndPages()
        {
            Assert.Equal("38625", ServiceClient.GetOrders(Query(q => q.OrderNumber = 38625)).Single().OrderNumber);
            Assert.Empty(ServiceClient.GetOrders(Query(q => q.ShipName = "Nobody")));
            Order[] page = ServiceClient.GetOrders(Query(q => { q.Page = 2; q.ResPerPage = 2; }));
            Assert.Equal(new[] { "123438212", "123435305" }, page.Select(o => o.OrderNumber));
            // ServiceClient shows its messages through MessageBox, so a null text means none was
            // shown.
            Assert.Null(MessageBox.LastText);
        }

        [Fact]
        public void UpdateOrderSavesThePickupAndRefusesAnUnknownOrder()
        {
            Order order = ServiceClient.GetOrders(Query(q => q.OrderNumber = 123446204)).Single();
            order.Packages[0].Complete = true;
            order.Packages[0].CustomerIdentifier = "GS_123";

            Assert.Equal(InvokeResponseCode.INVOKE_OK, ServiceClient.UpdateOrder(order).ResponseCode);
            // No pickup date was sent, so the service stamps today's date on the completed
            // package, and a pickup search for today finds exactly this order.
            Order saved = ServiceClient.GetOrders(Query(q => q.Dates = new[] { Day(DateType.PACKAGE_PICKUP, DateTime.Today) })).Single();
            Assert.Equal("GS_123", saved.Packages[0].CustomerIdentifier);

            // An OrderID that no seeded order has must come back as an error response.
            order.OrderID = 99;
            Assert.NotEqual(InvokeResponseCode.INVOKE_OK, ServiceClient.UpdateOrder(order).ResponseCode);
        }

        [Fact]
        public void UpdatePackageStoresThePickup()
        {
            Package package = ServiceClient.GetOrders(Query(q => q.PackageNumber = 59061)).Single().Packages[0];
            package.Complete = true;

            Assert.Equal(InvokeResponseCode.INVOKE_OK, ServiceClient.UpdatePackage(package).ResponseCode);
            Package saved = ServiceClient.GetOrders(Query(q => q.PackageNumber = 59061)).Single().Packages[0];
            Assert.True(saved.Complete);
            Assert.NotNull(saved.PackagePickupDate);
        }

        [Fact]
        public void BatchClearLeavesOutOrdersCompletedInTheRange()
        {
            InvokeResponse response = ServiceClient.BatchClear(Day(DateType.BATCH_CLEAR, new DateTime(2013, 1, 8)));

            Assert.Equal(InvokeResponseCode.INVOKE_OK, response.ResponseCode);
            // Cleared orders stay stored but are left out of searches, so an empty query now
            // returns only the four that the clear did not flag.
            Assert.Equal(4, ServiceClient.GetOrders(Query(q => { })).Length);
        }
    }
}
