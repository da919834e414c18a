/*
 * Holds the username and password pair given at sign-in.
 */
namespace DallaVik.Business.Models
{
    public class LoginModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
