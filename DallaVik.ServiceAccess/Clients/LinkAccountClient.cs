/*
 * Drives the account-link workflow. One call reads the latest existing link, and others create,
 * approve, decline or delete a link or flag its rejection notice as shown. Every call sends the
 * bearer token. Only GetLinks parses a body and throws on failure; the other methods return
 * whether the status was 2xx.
 */
using System;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using DallaVik.ServiceAccess.Responses.LinkAccount;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class LinkAccountClient : BaseClient, ILinkAccountClient
    {
        const string GET_PENDING_LINKS_ROUTE = "/umbraco/api/memberlink/GetLastExistingMemberLink";
        const string POST_LINK_ROUTE = "/umbraco/api/memberlink/CreateMemberLink?languageCode={0}";
        /// <summary>
        /// The trailing "?" lets LanguageCodeUrlQuery be appended directly. For example, id "7" and
        /// "en" give ".../ApproveMemberLink/7?languageCode=en".
        /// </summary>
        const string APPROVE_LINK_ROUTE = "/umbraco/api/memberlink/ApproveMemberLink/{0}?";
        const string DECLINE_LINK_ROUTE = "/umbraco/api/memberlink/RejectMemberLink/{0}?";
        const string DELETE_LINK_ROUTE = "/umbraco/api/memberlink/DeleteMemberLink/{0}";
        const string SET_REJECTED_MESSAGE_SHOWN_ROUTE = "/umbraco/api/memberlink/SetMemberLinkRejectionFlagAsShown/{0}";

        [Android.Runtime.Preserve]
        public LinkAccountClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Parses a single AccountLinkResponse, not a list, despite the plural method name.
        /// </summary>
        public async Task<AccountLinkResponse> GetLinks(string authToken)
        {
            var response = await GetAsync(GET_PENDING_LINKS_ROUTE, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<AccountLinkResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("unabled to get links");
        }

        /// <summary>
        /// The language code goes in the query and the request object in the JSON body.
        /// </summary>
        public async Task<bool> CreateLink(string languageCode, string authToken, CreateLinkRequest createLinkRequest){

            var response = await PostAsync(string.Format(POST_LINK_ROUTE, languageCode), createLinkRequest, authToken);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> ApproveLink(string languageCode, string id, string authToken)
        {
            // The explicit <string> type argument is needed because a bare null cannot infer
            // TRequest. The body sent is JSON "null".
            var response = await PostAsync<string>(string.Format(APPROVE_LINK_ROUTE, id) + string.Format(LanguageCodeUrlQuery, languageCode), null, authToken);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Built the same way as ApproveLink, but sent to the reject route.
        /// </summary>
        public async Task<bool> DeclineLink(string languageCode, string id, string authToken)
        {
            var response = await PostAsync<string>(string.Format(DECLINE_LINK_ROUTE, id) + string.Format(LanguageCodeUrlQuery, languageCode), null, authToken);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// The string id is inserted into the path as given, without escaping.
        /// </summary>
        public async Task<bool> DeleteLink(string id, string authToken){

            var response = await DeleteAsync(string.Format(DELETE_LINK_ROUTE, id), authToken);
            return response.IsSuccessStatusCode;
        }


        /// <summary>
        /// Takes no language code, so the route gets only the id.
        /// </summary>
        public async Task<bool> SetRejectedBannerShown(string id, string authToken)
        {
            var response = await PostAsync<string>(string.Format(SET_REJECTED_MESSAGE_SHOWN_ROUTE, id), null, authToken);
            return response.IsSuccessStatusCode;
        }
    }
}
