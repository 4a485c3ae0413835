/*
 * A named, coded permission with an active flag, start and end dates held as strings, and the
 * integer SystemID it belongs to. Role carries arrays of these.
 */
namespace InfoSvc.Data
{
    public class Permission : ServiceClass
    {
        public int PermissionID { get; set; }
        public string PermissionName { get; set; }
        public string PermissionCode { get; set; }
        public string PermissionDescription { get; set; }
        public bool IsActive { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int SystemID { get; set; }
    }
}
