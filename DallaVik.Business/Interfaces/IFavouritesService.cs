/*
 * Fetches favourites from the server for a language code.
 */
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IFavouritesService
    {
        Task GetFromServer(string languageCode);
    }
}
