/*
 * The result of an invoke operation: its InvokeResponseCode and a string ID, plus the fields
 * shared by every Response.
 */
namespace InfoSvc.Data
{
    public class InvokeResponse : Response
    {
        public InvokeResponseCode ResponseCode { get; set; }

        public string ID { get; set; }
    }
}
