/*
 * Declares a language-specific, authenticated fetch of measurement groups.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IMeasurementClient
    {
        Task<IEnumerable<MeasurementGroupResponse>> GetMeasurementGroups(string authToken, string languageCode);
    }
}
