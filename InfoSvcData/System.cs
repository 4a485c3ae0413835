/*
 * Describes a system with a name, code and description, active and maintenance-mode flags, a date
 * range and its Config values. Inside InfoSvc.Data, a qualified name such as System.DateTime
 * resolves against this class, so such names need global::System.
 */
namespace InfoSvc.Data
{
    public class System : ServiceClass
    {
        public int SystemID { get; set; }
        public string SystemName { get; set; }
        public string SystemCode { get; set; }
        public bool IsActive { get; set; }
        public string SystemDescription { get; set; }
        public bool SystemMaintenanceMode { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public Config[] ConfigValues { get; set; }
    }
}
