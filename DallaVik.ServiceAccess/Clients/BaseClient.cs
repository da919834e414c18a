/*
 * Shared HTTP layer for every client here. Each helper builds an HttpRequestMessage for a relative
 * path, sets a bearer Authorization header when a token is given, copies the cookie string from
 * ServerCookie.Instance, and sends the request through the HttpClient held in ApiConfig. Bodies
 * are serialized as UTF-8 JSON with Json.NET, apart from one form-encoded variant. The helpers
 * return the raw HttpResponseMessage and leave status checks and parsing to the subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Models;
using Newtonsoft.Json;
namespace DallaVik.ServiceAccess.Clients
{
    /// <summary>
    /// Subclasses supply route constants and decide how a non-2xx status is handled. This class
    /// only sends the request.
    /// </summary>
    public abstract class BaseClient
    {
        const string _contentTypeJson = "application/json";
        /// <summary>
        /// Used as the scheme in the Authorization header, giving "bearer &lt;token&gt;".
        /// </summary>
        const string _authenticationTokenType = "bearer";

        /// <summary>
        /// Subclasses append this after a route that already ends in "?". For example, "en" yields
        /// "languageCode=en".
        /// </summary>
        protected const string LanguageCodeUrlQuery = "languageCode={0}";

        protected BaseClient(ApiConfig config)
        {
            Config = config;
        }

        /// <summary>
        /// Holds the shared HttpClient. Relative paths resolve against whatever base address that
        /// client has.
        /// </summary>
        protected ApiConfig Config { get; set; }

        /// <summary>
        /// When authenticationToken is null, no Authorization header is sent. Json.NET serializes
        /// null data as the literal JSON "null".
        /// </summary>
        protected async Task<HttpResponseMessage> PostAsync<TRequest>(
            string relativePath, TRequest data, string authenticationToken = null)
        {

            var json = new StringContent(
                JsonConvert.SerializeObject(data),
                Encoding.UTF8,
                _contentTypeJson);

            var request = new HttpRequestMessage(HttpMethod.Post, relativePath) { Content = json };
            request.Headers.Authorization = authenticationToken != null ? new AuthenticationHeaderValue(_authenticationTokenType, authenticationToken) : null;
            request.Headers.TryAddWithoutValidation("cookie",ServerCookie.Instance.Cookie);

            // Exceptions from SendAsync reach the caller. A non-2xx status does not throw here.
            try{
                var response = await Config.HttpClient.SendAsync(request);

                LogRequest(response);

                return response;

            }catch(Exception vse){
                throw vse;
            }
        }

        /// <summary>
        /// GET carries no body. The headers match the other helpers: an optional bearer token plus
        /// the shared cookie.
        /// </summary>
        protected async Task<HttpResponseMessage> GetAsync(
            string relativePath, string authenticationToken = null)
        {
            try{
                var request = new HttpRequestMessage(HttpMethod.Get, relativePath);
                request.Headers.Authorization = authenticationToken != null ? new AuthenticationHeaderValue(_authenticationTokenType, authenticationToken) : null;
                request.Headers.TryAddWithoutValidation("cookie",ServerCookie.Instance.Cookie);
                var result = await Config.HttpClient.SendAsync(request);
                LogRequest(result);
                return result;

            }catch(Exception vse){
                throw vse;
            }
        }

        /// <summary>
        /// A DELETE without a body. The target id is expected to be part of relativePath already.
        /// </summary>
        protected async Task<HttpResponseMessage> DeleteAsync(
            string relativePath, string authenticationToken = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Delete, relativePath);
            request.Headers.Authorization = authenticationToken != null ? new AuthenticationHeaderValue(_authenticationTokenType, authenticationToken) : null;
            request.Headers.TryAddWithoutValidation("cookie",ServerCookie.Instance.Cookie);

            try{
                var result = await Config.HttpClient.SendAsync(request);
                LogRequest(result);
                return result;

            }catch(Exception dse){
                throw dse;
            }
        }

        /// <summary>
        /// Works like PostAsync but sends the JSON body with the PUT method.
        /// </summary>
        protected async Task<HttpResponseMessage> PutAsync<TRequest>(
           string relativePath, TRequest data, string authenticationToken = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, relativePath);
            request.Headers.Authorization = authenticationToken != null ? new AuthenticationHeaderValue(_authenticationTokenType, authenticationToken) : null;
            request.Headers.TryAddWithoutValidation("cookie",ServerCookie.Instance.Cookie);

            request.Content = new StringContent(
                JsonConvert.SerializeObject(data),
                Encoding.UTF8,
                _contentTypeJson);

            try{
                var result = await Config.HttpClient.SendAsync(request);
                LogRequest(result);
                return result;

            }catch(Exception vse){
                throw vse;
            }
        }

        /// <summary>
        /// Goes through HttpClient.PostAsync directly, so no Authorization header and no cookie are
        /// added to this request.
        /// </summary>
        protected async Task<HttpResponseMessage> PostUrlFormEncodedAsync(string relativePath, object data)
        {
            var formData = ConvertToKeyValuePair(data);
            var content = new FormUrlEncodedContent(formData);
            try{
                var result = await Config.HttpClient.PostAsync(relativePath, content);
                LogRequest(result);
                return result;

            }catch(Exception vse){
                throw vse;
            }
        }

        /// <summary>
        /// Turns each public property into a form field, preferring the JsonProperty name. For
        /// example, [JsonProperty("user_name")] UserName = "a" gives ("user_name", "a"). A null
        /// property value gives a null string.
        /// </summary>
        IEnumerable<KeyValuePair<string, string>> ConvertToKeyValuePair(object data)
        {
            var dict = new List<KeyValuePair<string, string>>();

            foreach (var propertyInfo in data.GetType().GetProperties())
            {
                var jsonPropertyAttribute = propertyInfo.GetCustomAttribute<JsonPropertyAttribute>();
                var key = (jsonPropertyAttribute == null) ? propertyInfo.Name : jsonPropertyAttribute.PropertyName;
                dict.Add(new KeyValuePair<string, string>(key, propertyInfo.GetValue(data)?.ToString()));
            }

            return dict;
        }

        /// <summary>
        /// Reads the cookie header sent with the request that produced this response. The response
        /// itself is not changed.
        /// </summary>
        void LogRequest(HttpResponseMessage response)
        {

            response.RequestMessage.Headers.TryGetValues("cookie", out IEnumerable<string> headers);
            if(headers != null){
                var firstHeader = headers.FirstOrDefault();
            }
        }
    }
}
