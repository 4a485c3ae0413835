/*
 * A package within an order: its OrderItems, boxed and pickup dates, multi-box, complete and
 * cancelled flags, a status string, a package number and a customer identifier.
 */
using System;

namespace InfoSvc.Data.WPP
{
    public class Package : ServiceClass
    {
        public int PackageID { get; set; }

        public OrderItem[] OrderItems { get; set; }

        /// <summary>
        /// Both package dates are DateTime?, so they stay null until set instead of defaulting to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? PackagePickupDate { get; set; }

        public DateTime? PackageDateBoxed { get; set; }

        public bool MultiBox { get; set; }

        public bool Complete { get; set; }

        public bool Cancelled { get; set; }

        public string PackageStatus { get; set; }

        public string PackageNumber { get; set; }

        public string CustomerIdentifier { get; set; }
    }
}
