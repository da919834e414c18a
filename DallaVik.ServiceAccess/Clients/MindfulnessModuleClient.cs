/*
 * Fetches mindfulness modules, either all of them or the recommended ones, for a language. Both
 * calls are authenticated GETs. A 2xx reply is parsed into MindfulnessModuleResponse items and any
 * other status throws a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses.Mindfulness;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class MindfulnessModuleClient : BaseClient, IMindfulnessModuleClient
    {
        const string GET_MINDFULNESS_ROUTE = "umbraco/api/MindfulnessAPI/GetAll?languageCode={0}";
        const string GET_RECOMMENDED_MINDFULNESS_ROUTE = "/umbraco/api/MindfulnessAPI/GetRecommended?languageCode={0}";

        [Android.Runtime.Preserve]
        public MindfulnessModuleClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Uses the recommended route, which starts with "/", while Get uses a route without it.
        /// </summary>
        public async Task<IEnumerable<MindfulnessModuleResponse>> GetRecommended(string authToken, string languageCode)
        {

            var response = await GetAsync(string.Format(GET_RECOMMENDED_MINDFULNESS_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<MindfulnessModuleResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get recommeded mindfulness");
        }

        /// <summary>
        /// Returns every module for the language code, parsed from a JSON array.
        /// </summary>
        public async Task<IEnumerable<MindfulnessModuleResponse>> Get(string authToken, string languageCode)
        {
            var response = await GetAsync(string.Format(GET_MINDFULNESS_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<MindfulnessModuleResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get Mindfulness");
        }
    }
}
