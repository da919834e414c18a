/*
 * Base of the services whose items can be favourited (articles, mindfulness modules, quotes). A
 * favourite is stored locally as unsynced first, then posted when online; SyncWithServerAsync
 * posts every item still unsynced and then pulls the list from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Interfaces;
using DallaVik.DataAccess.Interfaces.Base;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using Plugin.Connectivity;
using Realms;

namespace DallaVik.Business.Services
{
    /// <summary>
    /// The repository must offer plain, favourite and sync operations on the entity. The entity
    /// must be a Realm object with an id, a favourite flag and a synced flag, which
    /// SyncWithServerAsync and PostFavouriteAsync read.
    /// </summary>
    public abstract class BaseFavouritableService<TRepository, TEntity, TModel> : BaseAuthenticatedService, IBaseFavouritableService<TModel>
        where TRepository : IBaseRepository<TEntity>, IBaseFavouritableRepository<TEntity>, IBaseSynchronizableRepository<TEntity>
        where TEntity : RealmObject, IIdentifiable, IFavouritable, ISynchronizable
    {
        private readonly IFavouritesClient _favouritesClient;

        /// <summary>
        /// This class never assigns the repository, so each subclass must set it before any method
        /// here runs.
        /// </summary>
        protected TRepository EntityRepository { get; set; }

        protected BaseFavouritableService(
            IFavouritesClient favouritesClient,
            IAccountStoreHelper accountStoreHelper,
            IAuthenticationService authenticationService,
            IAccountClient accountClient,
            ServiceConfig serviceConfig) :
            base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _favouritesClient = favouritesClient;
        }

        /// <summary>
        /// Each subclass pulls its own item type. SyncWithServerAsync calls this after posting the
        /// waiting favourites.
        /// </summary>
        public abstract Task<bool> PullFromServerAsync(string languageCode);

        /// <summary>
        /// The local change is stored before the post, and the post's result is discarded. True
        /// therefore means the repository stored the change, not that the server has it. A failed
        /// post leaves the item for SyncWithServerAsync to retry.
        /// </summary>
        public async Task<bool> SetIsFavourite(string languageCode, int id, bool isFavourite)
        {
            var result = EntityRepository.SetIsFavourite(id, isFavourite);

            await PostFavouriteAsync(id, isFavourite);

            return result;
        }

        public IEnumerable<TModel> GetFavourites()
        {
            return Mapper.Map<IEnumerable<TModel>>(EntityRepository.GetFavourites());
        }

        public async Task SyncWithServerAsync(string languageCode)
        {
            // ToList takes a snapshot first, because each successful post changes the item's sync
            // flag while the loop runs. The pull below runs even when some posts failed.
            foreach (var entity in EntityRepository.GetAllUnsyncedData().ToList())
            {
                await PostFavouriteAsync(entity.Id, entity.IsFavourite);
            }

            await PullFromServerAsync(languageCode);
        }

        // Leaves the item unsynced when offline, without a token or when the post fails.
        private async Task<bool> PostFavouriteAsync(int id, bool isFavourite)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return false;
            }

            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (String.IsNullOrEmpty(authToken))
            {
                return false;
            }

            try
            {
                // A false reply and any exception both fall through to false, leaving the sync
                // flag unchanged.
                if (await _favouritesClient.PostFavourite(authToken, new FavouriteRequest(id, isFavourite)))
                {
                    return EntityRepository.SetIsSynced(id, true);
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
