/*
 * Names a kind of inventory item; both InventoryItem and RoomTemplateItem reference it.
 */
namespace InfoSvc.Data.DUHM
{
    public class ItemType : ServiceClass
    {
        public int ItemTypeID { get; set; }
        public string ItemTypeName { get; set; }
        public string ItemTypeDescription { get; set; }
    }
}
