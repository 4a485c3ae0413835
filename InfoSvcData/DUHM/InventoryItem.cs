/*
 * A barcoded inventory item, typed by an ItemType and carrying its current ItemStatusCode object.
 */
namespace InfoSvc.Data.DUHM
{
    public class InventoryItem : ServiceClass
    {
        public int ItemID { get; set; }
        public string Barcode { get; set; }
        public ItemType ItemType { get; set; }
        public ItemStatusCode ItemStatus { get; set; }
    }   
}
