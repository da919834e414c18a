/*
 * Declares lookups of dictionary items and core pages by culture string, and neither call takes an
 * auth token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IDictionaryItemClient
    {
        Task<IEnumerable<DictionaryItemResponse>> GetAll(string culture);

        Task<IEnumerable<CorePageDictionaryResponse>> GetCorePages(string currentCulture);

    }
}
