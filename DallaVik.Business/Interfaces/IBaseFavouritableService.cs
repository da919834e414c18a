/*
 * Shared favourites contract for TModel items: set by id per language, list favourites, and sync
 * per language.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IBaseFavouritableService<TModel>
    {
        Task<bool> SetIsFavourite(string languageCode, int id, bool isFavourite);
        IEnumerable<TModel> GetFavourites();
        Task SyncWithServerAsync(string languageCode);
    }
}
