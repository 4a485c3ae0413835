/*
 * Records one service call, with its time, method, URI and parameters kept as strings, and links
 * it to an ErrorLog object.
 */
namespace InfoSvc.Data
{
    public class CallLog : ServiceClass
    {
        public int CallLogID { get; set; }
        public ErrorLog ErrorLog { get; set; }
        public string CallTime { get; set; }
        public string CallMethod { get; set; }
        public string CallUri { get; set; }
        public string CallParams { get; set; }

    }
}
