/*
 * Password-grant request that adds username and password to the shared token fields.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Requests
{
    public class LoginTokenRequest : BaseTokenRequest
    {
        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
    }
}
