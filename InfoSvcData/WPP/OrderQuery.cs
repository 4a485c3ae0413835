/*
 * Filter and paging criteria for searching orders: shipping and billing names, phone, order and
 * package numbers, date ranges by DateType, and optional state flags.
 */
namespace InfoSvc.Data.WPP
{
    public class OrderQuery
    {
        public string ShipName { get; set; }

        public string BillName { get; set; }

        /// <summary>
        /// Complete and the other bool? flags can be left null, which is a separate value from
        /// false.
        /// </summary>
        public bool? Complete { get; set; }

        public DateGroup[] Dates { get; set; }

        public bool? Multibox { get; set; }

        public bool? Boxed { get; set; }

        public bool? Cancelled { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// Page and ResPerPage are plain ints and default to 0 when not set.
        /// </summary>
        public int Page { get; set; }

        public int OrderNumber { get; set; }

        public int PackageNumber { get; set; }

        public int ResPerPage { get; set; }
    }
}
