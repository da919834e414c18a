/*
 * Saves and reads a member's favourites. A post reports success as a bool, and a read returns one
 * parsed FavouritesResponse or throws on a non-2xx status. Both calls carry the caller's bearer
 * token.
 */
using System;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses.Favourites;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class FavouritesClient : BaseClient, IFavouritesClient
    {

        const string POST_FAVOURITE_ROUTE = "umbraco/api/favourites/FavouriteItem";
        const string GET_FAVOURITES_ROUTE = "umbraco/api/favourites/GetFavourites";

        [Android.Runtime.Preserve]
        public FavouritesClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// The request is serialized as JSON. A non-2xx status gives false rather than an
        /// exception.
        /// </summary>
        public async Task<bool> PostFavourite(string authToken, FavouriteRequest request){

            var response = await PostAsync(POST_FAVOURITE_ROUTE, request, authToken);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Parses the whole body as a single object, not as a list.
        /// </summary>
        public async Task<FavouritesResponse> GetFavourites(string authToken){

            var response = await GetAsync(GET_FAVOURITES_ROUTE, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<FavouritesResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get recommeded articles");
        }
    }
}
