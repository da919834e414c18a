/*
 * Declares fetching the quotes available in a given language for an authenticated user.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IQuoteClient
    {
        Task<IEnumerable<QuoteResponse>> GetAll(string authToken, string languageCode);
    }
}
