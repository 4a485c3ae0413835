/*
 * The core user account record: username, EagleID, email, and created and modified audit fields
 * held as strings. It also holds an active flag, the user's Roles, and Config entries kept as
 * per-user metadata; Student extends it.
 */
namespace InfoSvc.Data
{
    public class Person : ServiceClass
    {
        public string Username { get; set; }
        public string EagleID { get; set; }
        public string Email { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string CreatedDate { get; set; }
        public string ModifiedDate { get; set; }
        public bool AccountActive { get; set; }
        public Role[] UserRoles { get; set; }
        public Config[] UserMetaData { get; set; }
    }
}
