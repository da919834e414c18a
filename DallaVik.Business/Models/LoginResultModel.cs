/*
 * Sign-in outcome: an API username, or an error flag with a message.
 */
namespace DallaVik.Business.Models
{
    public class LoginResultModel 
    {
        public string ApiUsername { get; set; }
        public bool IsError { get; set; }
        public string ErrorMessage { get; set; }
    }   
}
