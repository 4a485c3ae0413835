/*
 * Requests photo IDs for an inspection; unlike most types here, it does not derive from
 * ServiceClass and so carries no response fields.
 */
namespace InfoSvc.Data.DUHM
{
    public class PhotoIdRequest
    {
        public int NumIds { get; set; }
        public int[] ItemIds { get; set; }
        public string ID { get; set; }
        public InspectionType InspectionType { get; set; }
    }
}
