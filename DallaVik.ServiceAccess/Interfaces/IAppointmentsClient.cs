/*
 * Declares appointment access for the signed-in user: loading language-specific appointment data,
 * creating or updating through Post and Put with different request types, deleting by numeric id
 * with a success flag, and listing all appointments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses.Appointments;
using DallaVik.ServiceAccess.Requests.Appointments;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IAppointmentsClient
    {
        Task<AppointmentsDataResponse> GetAppointmentsDataAsync(string authToken, string languageCode);
        Task<AppointmentResponse> Post(string authToken, AppointmentRequest request);
        Task<AppointmentResponse> Put(string authToken, AppointmentInsertRequest request);
        Task<bool> Delete(string authToken, int id);
        Task<IEnumerable<AllAppointmentResponse>> GetAll(string authToken);
    }
}
