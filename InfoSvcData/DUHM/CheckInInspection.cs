/*
 * Records a check-in inspection of one Residence: who inspected it and when, free-form inspection
 * data and notes, repair status, and photo and item references held as integer IDs.
 */
namespace InfoSvc.Data.DUHM
{
    public class CheckInInspection : ServiceClass
    {
        public int CheckInInspectionID { get; set; }
        public Residence Residence { get; set; }
        /// <summary>
        /// Photos, ItemPhotos and ItemIds are separate arrays, and nothing here ties their lengths
        /// or positions to one another.
        /// </summary>
        public int[] Photos { get; set; }
        public int[] ItemPhotos { get; set; }
        public int[] ItemIds { get; set; }
        public string Username { get; set; }
        public string InspectionDate { get; set; }
        public string InspectionData { get; set; }
        public bool RepairNeeded { get; set; }
        public string RepairCompleteDate { get; set; }
        public string ResolutionStatus { get; set; }
        public string InspectionNotes { get; set; }
    }
}
