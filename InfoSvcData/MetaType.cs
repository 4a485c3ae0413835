/*
 * A named, coded category with an active flag, used to classify Config entries.
 */
namespace InfoSvc.Data
{
    public class MetaType : ServiceClass
    {
        public int MetaTypeID { get; set; }
        public string MetaTypeCode { get; set; }
        public string MetaTypeName { get; set; }
        public string MetaTypeDescription { get; set; }
        public bool IsActive { get; set; }
    }
}
