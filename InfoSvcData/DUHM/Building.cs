/*
 * Names a building and nests its Residence array, forming the level between Hall and Residence.
 */
namespace InfoSvc.Data.DUHM
{
    public class Building : ServiceClass
    {
        public int BuildingID { get; set; }
        public string BuildingName { get; set; }
        public string BuildingDescription { get; set; }
        public Residence[] Residences { get; set; }
    }
}
