/*
 * A start and end DateTime paired with the DateType the range applies to; OrderQuery.Dates holds
 * these.
 */
using System;

namespace InfoSvc.Data.WPP
{
    public class DateGroup
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateType DateType { get; set; }
    }
}
