/*
 * Stores a logged exception as text together with a related JSON string.
 */
using System;

namespace InfoSvc.Data
{
    public class ErrorLog : ServiceClass
    {
        public int ErrorLogID { get; set; }
        public string Exception { get; set; }
        public string json { get; set; }
    }
}
