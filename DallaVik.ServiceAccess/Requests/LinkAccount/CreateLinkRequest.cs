/*
 * Asks for a link to another person by email and name, with an optional existing link id.
 */
namespace DallaVik.ServiceAccess.Requests.LinkAccount
{
    public class CreateLinkRequest
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string ExistingLinkId { get; set; }
    }
}
