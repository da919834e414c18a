/*
 * Fetches the list of interests a member can pick, for one language. The call is authenticated
 * with a bearer token. A 2xx reply is parsed as a JSON array and anything else throws.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class InterestsClient : BaseClient, IInterestsClient
    {
        const string GET_INTERESTS_ROUTE = "/umbraco/api/ContentApi/GetInterests?languageCode={0}";

        [Android.Runtime.Preserve]
        public InterestsClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// For example, language code "en" yields "...GetInterests?languageCode=en". The caller
        /// gets the parsed interests or an exception.
        /// </summary>
        public async Task<IEnumerable<InterestResponse>> GetPossibleInterests(string authToken, string languageCode){
            
            var response = await GetAsync(string.Format(GET_INTERESTS_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<InterestResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get interests");
        }

    }
}
