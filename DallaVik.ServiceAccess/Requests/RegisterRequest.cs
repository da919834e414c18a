/*
 * Registration body for RegisterAsync: credentials, member type, names, terms and consent flags,
 * and an optional link id.
 */
namespace DallaVik.ServiceAccess.Requests
{
    public class RegisterRequest
    { 
        public string Email { get; set; }
        public string Password { get; set; }
        public string MemberType { get; set; }
        public bool TermsAccepted { get; set; }
        public bool DataResearchConsented { get; set; }
        public bool SubscribeToEmailMarketing { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        /// <summary>
        /// If signing up after creating a link, pass the link ID through here.
        /// </summary>
        public string LinkId { get; set; }
    }
}
