/*
 * Extends Student with housing identifiers: a resident ID, an RmsID and a BedspaceID.
 */
namespace InfoSvc.Data.DUHM
{
    public class Resident : Student
    {
        public int ResidentID { get; set; }
        public string RmsID { get; set; }
        public int BedspaceID { get; set; }
    }
}
