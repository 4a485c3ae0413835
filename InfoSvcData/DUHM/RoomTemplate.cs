/*
 * Defines a room layout: a RoomType plus RoomTemplateItem entries, each giving a quantity for one
 * ItemType.
 */
namespace InfoSvc.Data.DUHM
{
    public class RoomTemplate : ServiceClass
    {
        public int RoomTemplateID { get; set; }
        public string RoomTemplateName { get; set; }
        public string RoomTemplateDescription { get; set; }
        public RoomType RoomType { get; set; }
        public RoomTemplateItem[] RoomTemplateItems { get; set; }  
    }
}
