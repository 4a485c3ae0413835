/*
 * Classifies rooms by name and description, with an IsCommon flag.
 */
namespace InfoSvc.Data.DUHM
{
    public class RoomType : ServiceClass
    {
        public int RoomTypeID { get; set; }
        public string RoomTypeName { get; set; }
        public string RoomTypeDescription { get; set; }
        public bool IsCommon { get; set; }
    }
}
