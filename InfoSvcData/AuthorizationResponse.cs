/*
 * Carries the authorization outcome together with the user's first and last name.
 */
namespace InfoSvc.Data
{
    public class AuthorizationResponse : ServiceClass
    {
        public bool IsAuthorized { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
