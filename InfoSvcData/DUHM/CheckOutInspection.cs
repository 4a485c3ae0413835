/*
 * Records a check-out inspection across an array of Rooms rather than one Residence. It has the
 * same inspection, repair and photo fields as a check-in. It adds a CheckOutType and flags for
 * room cleanliness, excessive cleaning, key return and lateness.
 */
namespace InfoSvc.Data.DUHM
{
    public class CheckOutInspection : ServiceClass
    {
        public int CheckOutInspectionID { get; set; }
        public Room[] Rooms { get; set; }
        public int[] Photos { get; set; }
        public string Username { get; set; }
        public string InspectionDate { get; set; }
        public string InspectionData { get; set; }
        public bool RepairNeeded { get; set; }
        public string RepairCompleteDate { get; set; }
        public string ResolutionStatus { get; set; }
        public string InspectionNotes { get; set; }
        /// <summary>
        /// Defaults to Regular, the first CheckOutType member, when no value is set.
        /// </summary>
        public CheckOutType CheckOutType { get; set; }
        public bool IsRoomClean { get; set; }
        public bool IsCleaningExcessive { get; set; }
        public bool IsKeyReturned { get; set; }
        public bool IsLate { get; set; }
    }
}
