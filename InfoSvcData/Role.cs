/*
 * A named, coded role with an active flag and a date range that groups Permissions and Systems.
 * Here System means InfoSvc.Data.System, not the .NET namespace.
 */
namespace InfoSvc.Data
{
    public class Role : ServiceClass
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
        public string RoleCode { get; set; }
        public string RoleDescription { get; set; }
        public bool IsActive { get; set; }
        public Permission[] RolePermissions { get; set; }
        public System[] RoleSystems { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
