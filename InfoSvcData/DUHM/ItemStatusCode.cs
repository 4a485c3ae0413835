/*
 * Defines a status code for inventory items, with a description and a flag saying whether that
 * status requires a work request.
 */
namespace InfoSvc.Data.DUHM
{
    public class ItemStatusCode : ServiceClass
    {
        public int ItemStatusCodeID { get; set; }
        public string StatusCode { get; set; }
        public string StatusCodeDescription { get; set; }
        public bool RequiresWorkRequest { get; set; }
    }
}
