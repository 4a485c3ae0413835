/*
 * A numbered residence that holds its Rooms and references a ResidenceTemplate.
 */
namespace InfoSvc.Data.DUHM
{
    public class Residence : ServiceClass
    {
        public int ResidenceID { get; set; }
        public string ResidenceNumber { get; set; }
        public Room[] Rooms { get; set; }
        public ResidenceTemplate ResidenceTemplate { get; set; }
    }
}
