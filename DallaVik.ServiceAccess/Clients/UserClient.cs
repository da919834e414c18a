/*
 * Wraps the member-profile endpoints: each method sends one request through the inherited GetAsync
 * or PostAsync helpers, passing a relative route and the caller's authToken. The write methods
 * report only whether the status code was a success, and the response body is ignored. The read
 * methods deserialize the JSON body with Newtonsoft.Json on success and throw a plain Exception
 * otherwise, so callers must catch the exception rather than check for null.
 */
using System;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses;
using System.Net.Http;
using Newtonsoft.Json;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Config;

namespace DallaVik.ServiceAccess.Clients
{
    public class UserClient : BaseClient, IUserClient
    {
        private const string GET_PROFILE_ROUTE = "umbraco/api/member/getpersonaldetails";
        private const string POST_PROFILE_ROUTE = "umbraco/api/member/submitprofilesetup";
        private const string GET_INTERESTS_ROUTE = "umbraco/api/InterestsMedicalDb/GetMemberInterests";
        private const string POST_INTERESTS_ROUTE = "umbraco/api/InterestsMedicalDb/SetInterests";
        /// <summary>
        /// SetConsent fills {0} with the languageCode through String.Format, so "en" gives
        /// "umbraco/api/member/SetDataResearchConsent?languageCode=en".
        /// </summary>
        private const string CONSENT_ROUTE = "umbraco/api/member/SetDataResearchConsent?languageCode={0}";
        private const string MARKETING_CONSENT_ROUTE = "umbraco/api/member/SetEmailMarketingConsent?languageCode={0}";
        private const string PROFILE_SETUP_COMPLETE_ROUTE = "umbraco/api/member/SetProfileSetupComplete";

        /// <summary>
        /// Tells the Xamarin.Android linker to keep this constructor even when no code calls it
        /// directly.
        /// </summary>
        [Android.Runtime.Preserve]
        public UserClient(ApiConfig config) : base(config)
        {
        }

        public async Task<bool> PostProfileSetup(string authToken, ProfileSetupRequest request)
        {
            var response = await PostAsync(POST_PROFILE_ROUTE, request, authToken);
            return response.IsSuccessStatusCode;
        }

        public async Task<ProfileSetupResponse> GetProfile(string authToken)
        {
            var response = await GetAsync(GET_PROFILE_ROUTE, authToken);

            if (response.IsSuccessStatusCode)
            {
                // A JSON body of null yields a null result rather than an exception.
                return JsonConvert.DeserializeObject<ProfileSetupResponse>(await response.Content.ReadAsStringAsync());
            }

            // The thrown Exception carries no status code or body, so callers cannot tell an auth
            // failure from a server error.
            throw new Exception("Cant get profile");
        }

        public async Task<bool> PostInterestsAsync(string authToken, InterestsRequest request)
        {
            var response = await PostAsync(POST_INTERESTS_ROUTE, request, authToken);
            return response.IsSuccessStatusCode;
        }

        public async Task<InterestsResponse> GetInterestsAsync(string authToken)
        {
            var response = await GetAsync(GET_INTERESTS_ROUTE, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<InterestsResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get interests");
        }


        public async Task<bool> SetConsent(string authToken, string languageCode, ConsentRequest request)
        {
            var response = await PostAsync(String.Format(CONSENT_ROUTE, languageCode), request, authToken);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> SetMarketingConsent(string authToken, string languageCode, MarketingConsentRequest request)
        {
            var response = await PostAsync(String.Format(MARKETING_CONSENT_ROUTE, languageCode), request, authToken);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> SetProfileSetupComplete(string authToken)
        {
            // Sends string.Empty as the body, and the route alone identifies the action.
            var response = await PostAsync(PROFILE_SETUP_COMPLETE_ROUTE, string.Empty, authToken);
            return response.IsSuccessStatusCode;
        }
    }
}
