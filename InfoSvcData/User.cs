/*
 * Bundles a session Person with an authorization request and response, plus a Response property
 * that is separate from the InvokeResponse inherited from ServiceClass.
 */
namespace InfoSvc.Data
{
    public class User : ServiceClass
    {
        public Person SessionUser { get; set; }
        public InvokeResponse Response { get; set; }
        public AuthorizationRequest AuthRequest { get; set; }
        public AuthorizationResponse AuthResponse { get; set; }
    }
}
