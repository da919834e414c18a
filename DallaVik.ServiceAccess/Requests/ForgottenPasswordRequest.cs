/*
 * Body for ForgottenPasswordAsync, which carries only the email address.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Requests
{
    public class ForgottenPasswordRequest
    {
        public string Email { get; set; }
    }
}
