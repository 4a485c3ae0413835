/*
 * Pairs an ItemType with a quantity, forming one entry of a RoomTemplate.
 */
namespace InfoSvc.Data.DUHM
{
    public class RoomTemplateItem : ServiceClass
    {
        public int Quantity { get; set; }
        public ItemType ItemType { get; set; }
    }
}
