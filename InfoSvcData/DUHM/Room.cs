/*
 * A lettered room that links its RoomTemplate, the InventoryItems recorded for it and the
 * Bedspaces it contains.
 */
namespace InfoSvc.Data.DUHM
{
    public class Room : ServiceClass
    {
        public int RoomID { get; set; }
        public string RoomLetter { get; set; }
        public RoomTemplate RoomTemplate { get; set; }
        public InventoryItem[] IventoryItems { get; set; }
        public Bedspace[] Bedspaces { get; set; }
    }
}
