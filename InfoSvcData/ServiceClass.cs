/*
 * The base for the data objects, letting any of them carry a GetResponse and an InvokeResponse
 * alongside its own data.
 */
namespace InfoSvc.Data
{
    public abstract class ServiceClass
    {
        public GetResponse GetResponse { get; set; }
        public InvokeResponse InvokeResponse { get; set; }
    }
}
