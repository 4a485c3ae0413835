/*
 * Describes a residence layout as a named set of RoomTemplates, each of which lists item types
 * with quantities.
 */
namespace InfoSvc.Data.DUHM
{
    public class ResidenceTemplate : ServiceClass
    {
        public int ResidenceTemplateID { get; set; }
        public string ResidenceTemplateName { get; set; }
        public string ResidenceTemplateDescription { get; set; }
        public RoomTemplate[] RoomTemplates { get; set; }
    }
}
