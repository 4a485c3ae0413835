/*
 * Response holds the text, error message and service version common to every result. GetResponse
 * adds a GetResponseCode, and InvokeResponse adds its own code.
 */
namespace InfoSvc.Data
{
    public abstract class Response
    {
        public string ResponseString { get; set; }
        public string ErrorMessage { get; set; }
        public string ServiceVersion { get; set; }
    }

    public class GetResponse : Response
    {
        public GetResponseCode ResponseCode { get; set; }
    }
}
