// Stand-in for the info service: the order search, order and package updates and batch clear that
// the console calls, done on orders held in memory and seeded from orders.json. Sign-in is not
// rebuilt: credentials are ignored.
using InfoSvc.Data;
using InfoSvc.Data.WPP;
using Newtonsoft.Json;

// Each request is handled on one list of orders read at startup, and every handler touches that
// list only under a lock on it. A search filters the list and then pages it. An update replaces
// the matching order or package whole and gives a complete package with no pickup date the current
// time. A clear only flags orders, so later searches skip them.
var builder = WebApplication.CreateBuilder(args);
// The same address as service_address in the console's App.config.
var address = new Uri(builder.Configuration["service_address"] ?? "http://localhost:5080/infoservice/");
builder.WebHost.UseUrls(address.GetLeftPart(UriPartial.Authority));
var app = builder.Build();

var orders = JsonConvert.DeserializeObject<List<Order>>(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "orders.json")))!;
var wpp = app.MapGroup(address.AbsolutePath + "wpp");

wpp.MapGet("/order", (string query) =>
{
    var q = JsonConvert.DeserializeObject<OrderQuery>(query)!;
    lock (orders)
    {
        var found = orders.Where(o => !o.Cleared
            && Has(o.OrderShippingName, q.ShipName) && Has(o.OrderBillingName, q.BillName) && Has(o.Phone, q.Phone)
            && (q.OrderNumber == 0 || o.OrderNumber == q.OrderNumber.ToString())
            && (q.PackageNumber == 0 || o.Packages.Any(p => p.PackageNumber == q.PackageNumber.ToString()))
            && (q.Complete == null || o.Complete == q.Complete)
            && (q.Cancelled == null || o.Cancelled == q.Cancelled)
            && (q.Boxed == null || o.Packages.Any(p => p.PackageDateBoxed != null) == q.Boxed)
            && (q.Multibox == null || o.Packages.Any(p => p.MultiBox) == q.Multibox)
            && (q.Dates ?? []).All(d => InDates(o, d)));
        return Json(found.Skip((q.Page - 1) * q.ResPerPage).Take(q.ResPerPage).ToArray());
    }
});

wpp.MapPut("/order", async (HttpRequest request) => Json(Update<Order>(await Body(request), order =>
{
    int index = orders.FindIndex(o => o.OrderID == order.OrderID);
    if (index < 0)
        return "No order has OrderID " + order.OrderID + ".";
    foreach (Package p in order.Packages ?? [])
        StampPickup(p);
    orders[index] = order;
    return null;
}, order => order.OrderID)));

wpp.MapPut("/package", async (HttpRequest request) => Json(Update<Package>(await Body(request), package =>
{
    foreach (Order o in orders)
    {
        int index = Array.FindIndex(o.Packages, p => p.PackageID == package.PackageID);
        if (index >= 0)
        {
            StampPickup(package);
            o.Packages[index] = package;
            return null;
        }
    }
    return "No package has PackageID " + package.PackageID + ".";
}, package => package.PackageID)));

wpp.MapPost("/clear", async (HttpRequest request) =>
{
    var range = JsonConvert.DeserializeObject<DateGroup>(await Body(request))!;
    lock (orders)
    {
        var cleared = orders.Where(o => InRange(o.OrderCompleteDate, range)).ToList();
        cleared.ForEach(o => o.Cleared = true);
        return Json(new InvokeResponse { ResponseCode = InvokeResponseCode.INVOKE_OK, ID = cleared.Count.ToString() });
    }
});

app.Run();

// Reads the body as JSON text whatever its content type (the console sends form-urlencoded).
static async Task<string> Body(HttpRequest request) => await new StreamReader(request.Body).ReadToEndAsync();

static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

static bool Has(string value, string part) =>
    string.IsNullOrEmpty(part) || (value ?? "").Contains(part, StringComparison.OrdinalIgnoreCase);

// Start and end days both count.
static bool InRange(DateTime? date, DateGroup range) =>
    date.HasValue && date.Value.Date >= range.StartDate.Date && date.Value.Date <= range.EndDate.Date;

static bool InDates(Order o, DateGroup range) => range.DateType switch
{
    DateType.ORDER_PROCESS => InRange(o.OrderProcessDate, range),
    DateType.ORDER_CREATION => InRange(o.OrderCreationDate, range),
    DateType.ORDER_TRANSACTION => InRange(o.OrderTransactionDate, range),
    DateType.PACKAGE_BOXED => o.Packages.Any(p => InRange(p.PackageDateBoxed, range)),
    DateType.PACKAGE_PICKUP => o.Packages.Any(p => InRange(p.PackagePickupDate, range)),
    _ => false
};

static void StampPickup(Package p)
{
    if (p.Complete && p.PackagePickupDate == null)
        p.PackagePickupDate = DateTime.Now;
}

// Replaces the stored item through replace, which answers null or why it could not.
InvokeResponse Update<T>(string json, Func<T, string?> replace, Func<T, int> id) where T : class
{
    T? item;
    try
    {
        item = JsonConvert.DeserializeObject<T>(json);
    }
    catch (JsonException ex)
    {
        return new InvokeResponse { ResponseCode = InvokeResponseCode.INVOKE_DESERIALIZATION_ERROR, ErrorMessage = ex.Message };
    }
    if (item == null)
        return new InvokeResponse { ResponseCode = InvokeResponseCode.INVOKE_NULL_INPUT_ERROR, ErrorMessage = "The body holds no " + typeof(T).Name + "." };
    string? error;
    lock (orders)
        error = replace(item);
    return error == null
        ? new InvokeResponse { ResponseCode = InvokeResponseCode.INVOKE_OK, ID = id(item).ToString() }
        : new InvokeResponse { ResponseCode = InvokeResponseCode.INVOKE_INFO_ERROR, ErrorMessage = error };
}
