/*
 * Wraps the InfoService REST API for orders, packages and batch clears. Each public method
 * serializes its argument with Json.NET, passes the JSON to one of three private HTTP helpers, and
 * deserializes the reply text. The helpers prefix ServiceAddress to a relative path and
 * authenticate with the shared Username and Password, so those should be set before the first
 * call; a later change applies to later requests. Failure handling differs by verb: GET turns a
 * WebException into text, PUT lets exceptions reach the caller, and POST shows a message box and
 * returns null.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using System.Windows;

using InfoSvc.Data;
using InfoSvc.Data.WPP;
using Newtonsoft.Json.Converters;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace WPP_Console
{
    public static class ServiceClient
    {
        /// <summary>
        /// Relative paths such as "wpp/package" are appended directly to this address, so it must
        /// keep its trailing slash. service_address in App.config sets it.
        /// </summary>
        private static string ServiceAddress = ConfigurationManager.AppSettings["service_address"] ?? "https://www.lorbezainfo.miveren.com/infoservice/";

        /// <summary>
        /// These stay empty until a caller assigns Username and Password; every request reads these
        /// fields when it builds its NetworkCredential.
        /// </summary>
        private static string username = "";
        private static string password = "";
        public static string Username
        {
            get { return username;  }
            set { username = value; }
        }
        public static string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Generic method to return Orders based on input parameters.
        /// </summary>
        /// <param name="oq">OrderQuery object</param>
        public static Order[] GetOrders(OrderQuery oq)
        {
            // The query travels in the URL, not in a body, so the JSON is percent-escaped below;
            // for example {"a":1} becomes %7B%22a%22%3A1%7D after the query= prefix.
            string jsonQuery = JsonConvert.SerializeObject(oq);

            string text = "";
            try
            {
                text = CallGetService("wpp/order?query=" + Uri.EscapeDataString(jsonQuery));
            }
            catch (Exception ex)
            {
                // Only exceptions other than WebException reach here, because CallGetService turns
                // those into returned text; in this case text stays empty.
                MessageBox.Show(ex.ToString());
            }

            Order[] orders;
            try
            {
                // If text is null, the catch below builds a one-element array whose GetResponse
                // carries an error message, so callers check that entry instead of handling an
                // exception.
                orders = (Order[])JsonConvert.DeserializeObject(text, typeof(Order[]));
            }
            catch (ArgumentNullException)
            {
                orders = new Order[1];
                orders[0] = new Order();
                orders[0].GetResponse = new GetResponse();
                orders[0].GetResponse.ErrorMessage = "Data returned was null.";
            }
            return orders;
        }

        /// <summary>
        /// Wrapper method to make InfoService rest API calls for updating Package data.
        /// </summary>
        public static InvokeResponse UpdatePackage(Package p)
        {
            string url = "wpp/package";
            string json = JsonConvert.SerializeObject(p);
            // CallPutService has no try block, so a WebException from the PUT propagates out of
            // this method to the caller.
            string text = CallPutService(url, json);
            return (InvokeResponse)JsonConvert.DeserializeObject(text, typeof(InvokeResponse));
        }

        /// <summary>
        /// Wrapper method to make InfoService rest API calls for updating Order data.
        /// </summary>
        public static InvokeResponse UpdateOrder(Order o)
        {
            string url = "wpp/order";
            string json = JsonConvert.SerializeObject(o);
            string text = CallPutService(url, json);
            return (InvokeResponse)JsonConvert.DeserializeObject(text, typeof(InvokeResponse));
        }
        
        /// <summary>
        /// Wrapper method to make InfoService rest API calls for batch clearing Orders in a date range.
        /// Datetype: 5 = BATCH_CLEAR
        /// </summary>
        public static InvokeResponse BatchClear(DateGroup dg)
        {
            string url = "wpp/clear";
            string json = JsonConvert.SerializeObject(dg);
            string text = CallPostService(url, json);
            // A failed POST reaches the caller as a null response.
            if (text == null)
                return null;
            return (InvokeResponse)JsonConvert.DeserializeObject(text, typeof(InvokeResponse));
        }

        #region "InfoService Rest Generic Methods"
        private static string CallGetService(string url)
        {
            url = ServiceAddress + url;

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Method = "GET";
            req.Credentials = new NetworkCredential(username, password);
            req.ContentType = "application/x-www-form-urlencoded";

            // This assigns a process-wide callback on ServicePointManager, so it affects every
            // HTTPS request in the application. It accepts a certificate only when there are no
            // SSL policy errors, and the PUT and POST helpers reassign the same rule.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(delegate(object sender2, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            });
            HttpWebResponse resp;
            Encoding enc = Encoding.GetEncoding("utf-8"); //Simple hack to ensure UTF-8 character set

            string ret = string.Empty;
            StreamReader sr;

            try
            {
                // The whole response body is read as UTF-8 text.
                resp = (HttpWebResponse)req.GetResponse();
                sr = new StreamReader(resp.GetResponseStream(), enc);
                ret = sr.ReadToEnd();
                sr.Close();
                resp.Close();
            }
            catch (WebException ex)
            {
                // A WebException, which includes HTTP error statuses and timeouts, becomes the
                // returned string rather than an exception.
                ret = "A Web Exception has occurred\n\n" + ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// Generic method to accept the uri, data(JSON format), and make a PUT request to InfoService.
        /// </summary>
        private static string CallPutService(string uriTemplate, string jsonData)
        {
            string url = ServiceAddress + uriTemplate;

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Method = "PUT";
            req.Credentials = new NetworkCredential(username, password);
            req.ContentType = "application/x-www-form-urlencoded";

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(delegate(object sender2, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                { return sslPolicyErrors == SslPolicyErrors.None; }
            });

            // The body must be fully written and the stream closed before GetResponse sends the
            // request; the JSON is also echoed to standard output.
            using (StreamWriter body = new StreamWriter(req.GetRequestStream()))
            {
                body.Write(jsonData);
                System.Console.WriteLine(jsonData);
                body.Close();
            }

            // Nothing is caught here, so network failures and error statuses surface as
            // WebException in UpdatePackage or UpdateOrder.
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }

        private static string CallPostService(string uriTemplate, string jsonData)
        {
            HttpWebResponse resp = null;
            try
            {
                string url = ServiceAddress + uriTemplate;

                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                req.Method = "POST";
                req.Credentials = new NetworkCredential(username, password);
                req.ContentType = "application/x-www-form-urlencoded";

                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(delegate(object sender2, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    { return sslPolicyErrors == SslPolicyErrors.None; }
                });

                // This uses the same write-then-close order as the PUT helper, with the JSON
                // echoed to standard output.
                using (StreamWriter writer = new StreamWriter(req.GetRequestStream()))
                {
                    writer.Write(jsonData);
                    System.Console.WriteLine(jsonData);
                    writer.Close();
                }

                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                // A timeout gets a short user message, and any other WebException shows its full
                // details and status code. Either way null is returned, which BatchClear passes on
                // to its caller.
                if (ex.Status == WebExceptionStatus.Timeout)
                    MessageBox.Show("The request timed out. If this problem persists, please contact your system administrator");
                else
                    MessageBox.Show(ex.ToString() + "\n\n" + "An error occured when sending the request to the server." + "\n\nError Code: " + ex.Status);
                return null;
            }
            // This is reached only after a successful GetResponse, so resp is non-null here.
            using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }
        #endregion
    }
}
