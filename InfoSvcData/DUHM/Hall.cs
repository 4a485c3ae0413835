/*
 * A hall with a name, code and description that holds an array of Buildings; no type shown here
 * contains a Hall.
 */
namespace InfoSvc.Data.DUHM
{
    public class Hall : ServiceClass
    {
        public int HallID { get; set; }
        public string HallName { get; set; }
        public string HallCode { get; set; }
        public string HallDescription { get; set; }
        public Building[] Buildings { get; set; }
    }
}
