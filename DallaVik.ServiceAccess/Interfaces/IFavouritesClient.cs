/*
 * Declares saving one favourite, reported as a success flag, and reading the user's favourites
 * back as one response object.
 */
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses.Favourites;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IFavouritesClient
    {
        Task<bool> PostFavourite(string authToken, FavouriteRequest request);

        Task<FavouritesResponse> GetFavourites(string authToken);
    }
}
