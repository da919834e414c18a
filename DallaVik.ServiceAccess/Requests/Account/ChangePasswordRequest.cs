/*
 * Body for ChangePassword; the constructor sets the new password.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Requests.Account
{
    public class ChangePasswordRequest
    {
        public ChangePasswordRequest(string password)
        {
            Password = password;
        }
        public string Password { get; set; }
    }
}
