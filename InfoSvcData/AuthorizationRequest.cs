/*
 * Carries the username and password sent when asking whether a user is authorized.
 */
namespace InfoSvc.Data
{
    public class AuthorizationRequest : ServiceClass
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
