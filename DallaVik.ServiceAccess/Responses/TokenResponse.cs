/*
 * Token endpoint reply; JsonProperty maps its snake_case and dotted field names onto the
 * properties that AccountClient returns to callers.
 */
using Newtonsoft.Json;
using System;

namespace DallaVik.ServiceAccess.Responses
{
    public class TokenResponse
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// The time in seconds since the token was issued
        /// </summary>
        [JsonProperty(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Issued as as:client_id
        /// </summary>
        [JsonProperty(PropertyName = "as:client_id")]
        public string AsClientId { get; set; }

        /// <summary>
        /// userId and role arrive in the same JSON object as the standard token fields.
        /// </summary>
        [JsonProperty(PropertyName = "userId")]
        public int UserId { get; set; }

        /// <summary>
        /// The leading dot is part of the JSON key, so these names must match exactly.
        /// </summary>
        [JsonProperty(PropertyName = ".issued")]
        public DateTime Issued { get; set; }

        [JsonProperty(PropertyName = ".expires")]
        public DateTime Expires { get; set; }

        [JsonProperty(PropertyName = "role")]
        public string Role { get; set; }
    }
}
