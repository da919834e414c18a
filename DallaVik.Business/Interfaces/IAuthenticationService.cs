/*
 * Supplies an auth token asynchronously, taking no arguments.
 */
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IAuthenticationService
    {
        Task<string> GetAuthTokenAsync();
    }
}
