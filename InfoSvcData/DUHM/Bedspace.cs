/*
 * Places a single bedspace within a room, linking its bathroom by ID and referencing a Resident
 * and a Term.
 */
namespace InfoSvc.Data.DUHM
{
    public class Bedspace : ServiceClass
    {
        public int BedspaceID { get; set; }
        public string RmsBedspace { get; set; }
        public string BedspaceLetter { get; set; }
        public int BathroomID { get; set; }
        public Resident Resident { get; set; }
        public Term Term { get; set; }
    }
}
