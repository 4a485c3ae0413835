/*
 * An order with its number, shipping and billing names, phone, Packages, and process, creation and
 * transaction dates. Complete, cancelled and cleared flags record its state separately from the
 * dates.
 */
using System;

namespace InfoSvc.Data.WPP
{
    public class Order : ServiceClass
    {
        public int OrderID { get; set; }

        public string OrderNumber { get; set; }

        public Package[] Packages { get; set; }

        public DateTime OrderProcessDate { get; set; }

        public string OrderShippingName { get; set; }

        public string OrderBillingName { get; set; }

        public string Phone { get; set; }

        public DateTime OrderCreationDate { get; set; }

        public DateTime OrderTransactionDate { get; set; }

        /// <summary>
        /// Nullable unlike the other order dates, so an order can exist without a completion date.
        /// </summary>
        public DateTime? OrderCompleteDate { get; set; }

        public bool Complete { get; set; }

        public bool Cancelled { get; set; }

        public bool Cleared { get; set; }
    }
}
