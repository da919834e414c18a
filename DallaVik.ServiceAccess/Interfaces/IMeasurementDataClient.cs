/*
 * Declares reading, adding and deleting measurement entries. Post returns a collection of results
 * for a single request, and Delete takes a numeric id and reports only success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Requests.Measurements;
using DallaVik.ServiceAccess.Responses;
using DallaVik.ServiceAccess.Responses.Measurement;
namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IMeasurementDataClient
    {
        Task<IEnumerable<MeasurementDataResponse>> GetAll(string authToken);
        Task<IEnumerable<MeasurementDataPostResponse>> Post(string authToken, MeasurementDataRequest postRequest);
        Task<bool> Delete(string authToken, int id);
    }
}
