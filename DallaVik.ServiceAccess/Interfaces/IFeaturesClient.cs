/*
 * Declares a single authenticated fetch of the feature settings.
 */
using DallaVik.ServiceAccess.Responses;
using System.Threading.Tasks;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IFeaturesClient
    {
        Task<FeaturesResponse> Get(string authToken);
    }
}
