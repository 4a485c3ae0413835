/*
 * Holds one named configuration entry with a code, a description, a string value, a validity
 * window and an IsValid flag. Its MetaType gives the entry's kind, and Person and System carry
 * arrays of these entries.
 */
namespace InfoSvc.Data
{
    public class Config : ServiceClass
    {
        public int ConfigID { get; set; }
        public string ConfigName { get; set; }
        public string ConfigCode { get; set; }
        public string ConfigDescription { get; set; }
        public string ConfigValue { get; set; }
        public string ConfigValidStartDate { get; set; }
        public string ConfigValidEndDate { get; set; }
        public bool ConfigIsValid { get; set; }
        public MetaType ConfigMetaType { get; set; }
    }
}
