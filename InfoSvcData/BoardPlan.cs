/*
 * Holds a board plan record: its ID, name and active flag, a home ID, and a one-character
 * LimitPeriodBy code. It also holds allowance counts per week, month, semester or quarter, and
 * year, plus guest and extra allowances. Its start and end dates are kept as strings, not
 * DateTime.
 */
namespace InfoSvc.Data
{
    public class BoardPlan : ServiceClass
    {
        public int BoardPlanID { get; set; }
        public string BoardPlanName { get; set; }
        public bool IsActive { get; set; }
        public int HomePCID { get; set; }
        public char LimitPeriodBy { get; set; }
        public int WeekAllowed { get; set; }
        public int MonthAllowed { get; set; }
        public int SemQtrAllowed { get; set; }
        public int YearAllowed { get; set; }
        public int GuestAllowed { get; set; }
        public int ExtraAllowed { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
