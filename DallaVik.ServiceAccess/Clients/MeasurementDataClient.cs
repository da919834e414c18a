/*
 * Reads, inserts and deletes a member's measurement records. Each call sends the caller's bearer
 * token through BaseClient. The fetch and insert calls parse a JSON array on a 2xx status and
 * throw otherwise, while the delete call reports success as a bool. No state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests.Measurements;
using DallaVik.ServiceAccess.Responses;
using DallaVik.ServiceAccess.Responses.Measurement;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class MeasurementDataClient : BaseClient, IMeasurementDataClient
    {
        const string GET_MEASUREMENT_DATA_ROUTE = "/umbraco/api/Measurement/GetAllMemberMeasurements";
        const string POST_MEASUREMENT_DATA_ROUTE = "/umbraco/api/Measurement/InsertMeasurements";
        const string DELETE_MEASUREMENT_DATA_ROUTE = "/umbraco/api/Measurement/DeleteMemberMeasurement/{0}";

        [Android.Runtime.Preserve]
        public MeasurementDataClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Takes no language code, so the token alone selects whose measurements come back.
        /// </summary>
        public async Task<IEnumerable<MeasurementDataResponse>> GetAll(string authToken){
            
            var response = await GetAsync(GET_MEASUREMENT_DATA_ROUTE, authToken);

            if (response.IsSuccessStatusCode)
            {
                // The body is read into a local first and then parsed, which gives the same result
                // as the inline form used elsewhere.
                var json = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<MeasurementDataResponse>>(json);
            }

            throw new Exception("Cant get measurements");
        }

        /// <summary>
        /// The reply to an insert is a list of MeasurementDataPostResponse, so one request can
        /// produce several results.
        /// </summary>
        public async Task<IEnumerable<MeasurementDataPostResponse>> Post(string authToken, MeasurementDataRequest postRequest){
         
            var response = await PostAsync(POST_MEASUREMENT_DATA_ROUTE, postRequest, authToken);

            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<MeasurementDataPostResponse>>(json);
            }

            throw new Exception("Cant post measurements");
        }

        /// <summary>
        /// The integer id fills the path, so id 5 gives ".../DeleteMemberMeasurement/5". A failed
        /// status returns false.
        /// </summary>
        public async Task<bool> Delete(string authToken, int id)
        {
            var query = String.Format(DELETE_MEASUREMENT_DATA_ROUTE,id);
            var response = await DeleteAsync(query, authToken);

            return response.IsSuccessStatusCode;
        }
    }
}
