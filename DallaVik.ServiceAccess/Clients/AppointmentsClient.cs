/*
 * Wraps the server's appointment endpoints. Each method fills in one of the route constants, sends
 * it through the BaseClient helpers with the caller's bearer token, and turns the reply into a
 * typed result. The fetch and write methods deserialize the JSON body when the status is 2xx and
 * throw a plain Exception otherwise. Delete instead reports the outcome as a bool. The class keeps
 * no state of its own, and every request goes through the HttpClient held in the ApiConfig passed
 * to the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests.Appointments;
using DallaVik.ServiceAccess.Responses.Appointments;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class AppointmentsClient : BaseClient, IAppointmentsClient
    {
        const string GET_APPOINTMENTS_DATA = "umbraco/api/ContentApi/GetAppointmentData?languageCode={0}";
        const string POST_APPOINTMENT = "/umbraco/api/Appointment/CreateAppointment";
        const string PUT_APPOINTMENT = "/umbraco/api/Appointment/UpdateAppointment";
        /// <summary>
        /// The {0} slot takes the integer id, so id 42 becomes ".../DeleteAppointment/42".
        /// </summary>
        const string DELETE_APPOINTMENT = "/umbraco/api/Appointment/DeleteAppointment/{0}";
        const string GET_ALL_APPOINTMENTS = "/umbraco/api/Appointment/GetMemberAppointments";

        /// <summary>
        /// Preserve tells the Android linker to keep this constructor even when no code calls it
        /// directly.
        /// </summary>
        [Android.Runtime.Preserve]
        public AppointmentsClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Sends a GET with the language code placed in the query, e.g. "en" gives
        /// "...GetAppointmentData?languageCode=en". On a 2xx status the body is parsed as one
        /// AppointmentsDataResponse.
        /// </summary>
        public async Task<AppointmentsDataResponse> GetAppointmentsDataAsync(string authToken, string languageCode)
        {
            var response = await GetAsync(string.Format(GET_APPOINTMENTS_DATA, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<AppointmentsDataResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get appointment data");
        }

        /// <summary>
        /// Serializes the request as a JSON POST body and parses the reply into the created
        /// AppointmentResponse. Any non-2xx status throws.
        /// </summary>
        public async Task<AppointmentResponse> Post(string authToken, AppointmentRequest request)
        {
            var response = await PostAsync(POST_APPOINTMENT, request, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<AppointmentResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant post appointment");
        }

        /// <summary>
        /// Sends the insert request as a JSON POST body to the update route. On success the
        /// server's AppointmentResponse is returned; on any other status it throws.
        /// </summary>
        public async Task<AppointmentResponse> Put(string authToken, AppointmentInsertRequest request)
        {
            var response = await PostAsync(PUT_APPOINTMENT, request, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<AppointmentResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant Put appointment");
        }

        /// <summary>
        /// A non-2xx status gives false instead of an exception. Exceptions raised while sending
        /// still reach the caller.
        /// </summary>
        public async Task<bool> Delete(string authToken, int id)
        {
            var query = String.Format(DELETE_APPOINTMENT, id);
            var response = await DeleteAsync(query, authToken);

            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Fetches the appointments for the member identified by the token and parses them as a
        /// JSON array.
        /// </summary>
        public async Task<IEnumerable<AllAppointmentResponse>> GetAll(string authToken){

            var response = await GetAsync(GET_ALL_APPOINTMENTS, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<AllAppointmentResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get all appointments");
           
        }
    }
}
