/*
 * Fields shared by both token grants, written as grant_type, client_id and client_secret through
 * JsonProperty; subclasses add the fields each grant needs.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Requests
{
    public class BaseTokenRequest
    {
        [JsonProperty(PropertyName = "grant_type")]
        public string GrantType { get; set; }

        [JsonProperty(PropertyName = "client_id")]
        public string ClientId { get; set; }

        [JsonProperty(PropertyName = "client_secret")]
        public string ClientSecret { get; set; }
    }
}
