/*
 * Pulls the member's favourites from the server into the article, mindfulness module and quote
 * stores. Articles the app has not stored yet are added. Only synced items take the server's state,
 * so a favourite changed offline and not yet posted is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.Data.Interfaces;
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Interfaces.Base;
using DallaVik.ServiceAccess.Interfaces;
using Realms;

namespace DallaVik.Business.Services
{
    public class FavouritesService : BaseAuthenticatedService, IFavouritesService
    {
        private readonly IFavouritesClient _favouritesClient;
        private readonly IArticleRepository _articleRepository;
        private readonly IMindfulnessModuleRepository _mindfulnessModuleRepository;
        private readonly IQuoteRepository _quoteRepository;

        [Android.Runtime.Preserve]
        public FavouritesService(
            IFavouritesClient favouritesClient,
            IArticleRepository articleRepository,
            IMindfulnessModuleRepository mindfulnessModuleRepository,
            IQuoteRepository quoteRepository,
            IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient,
            IAuthenticationService authenticationService,
            ServiceConfig serviceConfig)
            : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _favouritesClient = favouritesClient;
            _articleRepository = articleRepository;
            _mindfulnessModuleRepository = mindfulnessModuleRepository;
            _quoteRepository = quoteRepository;
        }

        /// <summary>
        /// Without a token, this returns without changing anything. Errors from GetFavourites are
        /// not caught here, so they reach the caller.
        /// </summary>
        public async Task GetFromServer(string languageCode)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (String.IsNullOrEmpty(authToken))
            {
                return;
            }

            var favourites = await _favouritesClient.GetFavourites(authToken);

            // Favourite articles the app has not stored yet are saved from the server's data, so
            // SetFavourites finds them below. Articles already stored are not overwritten.
            foreach (var article in favourites.Articles)
            {
                if (_articleRepository.GetById(article.Id) == null)
                {
                    _articleRepository.UpdateEntity(article);
                }
            }

            SetFavourites<IArticleRepository, Article>(_articleRepository, favourites.Articles.Select(a => a.Id));
            // Mindfulness favourites carry their id on the nested Module, not on the favourite
            // itself.
            SetFavourites<IMindfulnessModuleRepository, MindfulnessModule>(_mindfulnessModuleRepository, favourites.MindfulnessModules.Select(a => a.Module.Id));
            SetFavourites<IQuoteRepository, Quote>(_quoteRepository, favourites.Quotes.Select(a => a.Id));
        }

        /// <summary>
        /// Flips every synced entity whose favourite flag disagrees with the server's id list, then
        /// marks it synced so the flip is not posted back. For example, with ids {3, 7}, synced
        /// entity 3 that is not a favourite becomes one. Synced entity 5 that is a favourite is
        /// cleared. Unsynced entity 9 keeps its local change.
        /// </summary>
        private static void SetFavourites<TRepository, TEntity>(TRepository repository, IEnumerable<int> favouriteIds)
            where TRepository : IBaseRepository<TEntity>, IBaseFavouritableRepository<TEntity>, IBaseSynchronizableRepository<TEntity>
            where TEntity : RealmObject, IIdentifiable, IFavouritable, ISynchronizable
        {
            // The ids are materialised once, so Contains below does not re-run the source query
            // for every entity.
            var ids = favouriteIds.ToList();

            // GetAll is copied to a list before the loop writes to the same repository. An entity
            // that already matches the server is skipped, so nothing changes for it.
            foreach (var entity in repository.GetAll().ToList().Where(a => a.IsSynced && a.IsFavourite != ids.Contains(a.Id)))
            {
                repository.SetIsFavourite(entity.Id, !entity.IsFavourite);
                repository.SetIsSynced(entity.Id, true);
            }
        }
    }
}
