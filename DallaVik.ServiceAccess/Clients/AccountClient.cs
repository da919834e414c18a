/*
 * Signs members in and refreshes their tokens against the service's OAuth token endpoint, and
 * wraps the member account, terms and content-page endpoints through the inherited request
 * helpers. Both token calls copy part of the response's Set-Cookie header into the process-wide
 * ServerCookie, so every sign-in or refresh replaces the cookie that other code reads. Routes that
 * take a language code are completed with string.Format before each call. Failure is reported in
 * different ways: LoginAsync returns an error wrapper or throws, most methods return false, and a
 * few return a default value or throw.
 */
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Models;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Requests.Account;
using DallaVik.ServiceAccess.Responses;
using DallaVik.ServiceAccess.Responses.Article;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace DallaVik.ServiceAccess.Clients
{
    public class AccountClient : BaseClient, IAccountClient
    {
        /// <summary>
        /// Values sent as grant_type: the password grant is used for sign-in, and the refresh_token
        /// grant for renewing tokens.
        /// </summary>
        private const string PASSWORD_GRANT_TYPE = "password";
        private const string REFRESH_TOKEN_GRANT_TYPE = "refresh_token";
        /// <summary>
        /// Routes with {0} are filled by string.Format with the language code, so "en" gives
        /// ...registermember?languageCode=en; a null code leaves the query value empty.
        /// </summary>
        private const string REGISTER_ROUTE = "/umbraco/api/member/registermember?languageCode={0}";
        private const string LOGOUT_ROUTE = "/umbraco/api/account/logout";
        private const string FORGOTTEN_PASSWORD_ROUTE = "/umbraco/api/member/ForgotPassword?languageCode={0}";
        private const string CHANGE_PASSWORD_ROUTE = "/umbraco/api/member/UpdatePassword";
        private const string EXPORT_ROUTE = "/umbraco/api/member/exportdata?languageCode={0}";
        private const string DELETE_ACCOUNT_ROUTE = "/umbraco/api/Member/DeleteAccount";
        private const string ACCEPTED_LATEST_TERMS_ROUTE = "/umbraco/api/Member/HasAcceptedLatestTerms?languageCode={0}";
        private const string ACCEPT_LATEST_TERMS_ROUTE = "/umbraco/api/Member/AcceptLatestTerms?languageCode={0}";
        /// <summary>
        /// Here {0} takes the content node id as a path segment, not a language code.
        /// </summary>
        private const string CONTENT_ROUTE = "/umbraco/api/contentapi/GetGridPage/{0}"; 

        /// <summary>
        /// Marks the constructor so the Xamarin linker keeps it even when no direct call to it is
        /// visible.
        /// </summary>
        [Android.Runtime.Preserve]
        public AccountClient(ApiConfig config) : base(config)
        {

        }       

        /// <summary>
        /// Exchanges a username and password for tokens. A success status gives the parsed
        /// TokenResponse with IsError false. A 400 gives IsError true with the server's
        /// error_description as ErrorMessage. Any other status throws, so callers must handle both
        /// the wrapper and exceptions.
        /// </summary>
        public async Task<ApiResponse<TokenResponse>> LoginAsync(string username, string password)
        {
            try
            {

                var request = new LoginTokenRequest
                {
                    ClientId = Config.ClientId,
                    ClientSecret = Config.ClientSecret,
                    GrantType = PASSWORD_GRANT_TYPE,
                    Username = username,
                    Password = password
                };

                var response = await PostUrlFormEncodedAsync(Config.TokenRoute, request);
                // The cookie is captured before the status is checked, so even a rejected sign-in
                // replaces the stored cookie if its response sets one.
                SetCookieFromResponse(response);
                var data = await response.Content.ReadAsStringAsync();
                var serviceResponse = new ApiResponse<TokenResponse>();
                
                if (response.IsSuccessStatusCode)
                {                    
                    var result = JsonConvert.DeserializeObject<TokenResponse>(data);

                    serviceResponse.IsError = false;
                    serviceResponse.Response = result;
                    return serviceResponse;
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var result = JsonConvert.DeserializeObject<ErrorResponse>(data);

                    serviceResponse.IsError = true;
                    serviceResponse.ErrorMessage = result.ErrorDescription;
                    return serviceResponse;
                }
                else
                {
                    throw new Exception("failed to login");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
      
        /// <summary>
        /// Swaps a refresh token for a new token set. Every non-success status, server errors
        /// included, surfaces as UnauthorizedAccessException, so callers cannot tell an expired
        /// refresh token from an outage.
        /// </summary>
        public async Task<TokenResponse> GetTokenAsync(string refreshToken)
        {
            var request = new TokenRequest
            {
                ClientId = Config.ClientId,
                ClientSecret = Config.ClientSecret,
                GrantType = REFRESH_TOKEN_GRANT_TYPE,
                RefreshToken = refreshToken
            };

            var response = await PostUrlFormEncodedAsync(Config.TokenRoute, request);
            SetCookieFromResponse(response);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<TokenResponse>(json);
            }
            throw new UnauthorizedAccessException();
        }

        /// <summary>
        /// Posts an empty body with the auth token and reports only whether the status was a
        /// success; clearing any locally held tokens is left to the caller.
        /// </summary>
        public async Task<bool> LogoutAsync(string authToken)
        {
            var response = await PostAsync<object>(LOGOUT_ROUTE, null, authToken);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Registers without an auth token. True needs both a success status and a body that parses
        /// as JSON true; because &amp;&amp; short-circuits, the body is read only when the status
        /// succeeded.
        /// </summary>
        public async Task<bool> RegisterAsync(string languageCode, RegisterRequest request)
        {
            var response = await PostAsync(string.Format(REGISTER_ROUTE, languageCode), request, null);

            return response.IsSuccessStatusCode && JsonConvert.DeserializeObject<bool>(await response.Content.ReadAsStringAsync());
        }

        public async Task<bool> ForgottenPasswordAsync(string languageCode, ForgottenPasswordRequest request)
        {
            // The response is never inspected, so the method returns true whenever the post
            // completes without throwing, even on an error status.
            await PostAsync(string.Format(FORGOTTEN_PASSWORD_ROUTE, languageCode),
                request, null);
            //Request wouldn't return a 200 OK because the call would take too long.
            return true;
        }

        public async Task<bool> ChangePassword(string authToken, string newPassword)
        {
            var request = new ChangePasswordRequest(newPassword);
            var response = await PostAsync(CHANGE_PASSWORD_ROUTE, request, authToken);

            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Returns the response body unchanged on success and an empty string on any other status,
        /// so callers test the result rather than catch an exception.
        /// </summary>
        public async Task<string> ExportToCsv(string authToken, string languageCode)
        {
            var response = await GetAsync(string.Format(EXPORT_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }
            return "";

        }

        public async Task<bool> DeleteAccount(string authToken)
        {
            // Posts an empty string as the body; the status alone decides the result.
            var response = await PostAsync(DELETE_ACCOUNT_ROUTE, string.Empty, authToken);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Returns the server's boolean on success. A failed status counts as accepted, so a
        /// failing check never holds the member at a terms prompt.
        /// </summary>
        public async Task<bool> HasAcceptedLatestTerms(string languageCode, string authToken)
        {
            var response = await GetAsync(string.Format(ACCEPTED_LATEST_TERMS_ROUTE, languageCode), authToken);

            if (!response.IsSuccessStatusCode)
            {
                return true;
            }

            return JsonConvert.DeserializeObject<bool>(await response.Content.ReadAsStringAsync());
        }

        public async Task<bool> AcceptLatestTerms(string languageCode, AcceptTermsRequest request, string authToken)
        {
            var response = await PostAsync(string.Format(ACCEPT_LATEST_TERMS_ROUTE, languageCode),
                        request, authToken);

            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Fetches a content page by node id without an auth token and parses it into
        /// ArticleResponse; any non-success status throws.
        /// </summary>
        public async Task<ArticleResponse> GetContentGridPage(string nodeId)
        {
            var response = await GetAsync(string.Format(CONTENT_ROUTE, nodeId), null);

            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<ArticleResponse>(json);
            }

            throw new Exception("Unable to get grid contnet page");
        }

        /// <summary>
        /// Uses only the first Set-Cookie value and, within it, only the text before the first
        /// semicolon, dropping the cookie attributes. For example, "session=abc; path=/; HttpOnly"
        /// stores "session=abc". When the header is absent, the stored cookie stays as it was.
        /// </summary>
        private void SetCookieFromResponse( HttpResponseMessage response)
        {
            if (response.Headers.TryGetValues("set-cookie", out var Values))
            {
                var headerValue = Values.FirstOrDefault();
                if (headerValue != null)
                {
                    var cookies = headerValue.Split(';');
                    ServerCookie.Instance.Cookie = cookies.FirstOrDefault();
                    
                }
            }
        }
    }
}
