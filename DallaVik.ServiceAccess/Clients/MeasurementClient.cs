/*
 * Fetches the measurement groups for one language with an authenticated GET. A 2xx reply is parsed
 * into MeasurementGroupResponse items and any other status throws a plain Exception.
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
    public class MeasurementClient : BaseClient, IMeasurementClient
    {
        const string GET_MEASUREMENT_GROUP_ROUTE = "umbraco/api/Measurement/GetGroups?languageCode={0}";

        [Android.Runtime.Preserve]
        public MeasurementClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// For example, "en" yields "GetGroups?languageCode=en". The token is sent as a bearer
        /// header.
        /// </summary>
        public async Task<IEnumerable<MeasurementGroupResponse>> GetMeasurementGroups(string authToken, string languageCode){
            
            var response = await GetAsync(string.Format(GET_MEASUREMENT_GROUP_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<MeasurementGroupResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get Measurement group");
        }

    }
}
