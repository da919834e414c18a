/*
 * Reads error_description from a 400 token reply for LoginAsync's ErrorMessage.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Responses
{
    public class ErrorResponse
    {
        [JsonProperty(PropertyName = "error_description")]
        public string ErrorDescription { get; set; }
    }
}
