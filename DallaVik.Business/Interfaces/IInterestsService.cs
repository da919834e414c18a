/*
 * Possible interests are fetched per language and listed; the user's selection is saved and read
 * as id lists.
 */
using DallaVik.Business.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IInterestsService
    {
        IEnumerable<InterestModel> GetPossibleInterests();
        void SaveInterests(List<int> selectedItemIds);
        Task SavePossibleInterestsFromServerAsync(string languageCode);
        List<int> GetInterests();
    }
}
