/*
 * Fetches the feature set with one authenticated GET. A 2xx reply is parsed into a
 * FeaturesResponse and any other status throws a plain Exception.
 */
using System;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class FeaturesClient: BaseClient, IFeaturesClient
    {
        private const string GET_FEATURES_ROUTE = "umbraco/api/features/get";

        [Android.Runtime.Preserve]
        public FeaturesClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// The route has no parameters, so the result depends only on the token and the shared
        /// cookie.
        /// </summary>
        public async Task<FeaturesResponse> Get(string authToken){

            var response = await GetAsync(GET_FEATURES_ROUTE, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<FeaturesResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get features");
        }
    }
}
