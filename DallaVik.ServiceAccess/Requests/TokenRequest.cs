/*
 * Refresh-grant request that adds refresh_token to the shared token fields.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Requests
{
    public class TokenRequest : BaseTokenRequest
    {
        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
    }
}
