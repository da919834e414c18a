/*
 * Registration input: credentials, member type, names, an optional link id, and two separate
 * consent flags, one optional and one for marketing.
 */
namespace DallaVik.Business.Models
{
    public class RegisterModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string MemberType { get; set; }
        public bool HasConsentedOptional { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string LinkId { get; set; }
        public bool HasConsentedMarketing { get; set; }
    }
}
