/*
 * Declares a language-specific lookup of the selectable interests for an authenticated user.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IInterestsClient
    {
        Task<IEnumerable<InterestResponse>> GetPossibleInterests(string authToken, string languageCode);
    }
}
