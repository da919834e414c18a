/*
 * Keeps a local article repository in step with the server and reads article lists back from it.
 * PullFromServerAsync replaces the recommended set: it clears the flags, then stores each preview
 * with a negative sort order and flags it again. PullAllRecommendedFromServerAsync stores the list
 * from GetAllRecommendedArticles with sort orders counting from zero, leaves the flags alone, and
 * is guarded against overlapping runs. The readers map repository entities to models ordered by
 * SortOrder. GetArticle fetches a full article when online and writes it back before returning it,
 * and otherwise falls back to the stored copy.
 */
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Interfaces;
using AutoMapper;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses.Article;
using System.Collections.Generic;
using Plugin.Connectivity;
using DallaVik.Data.Entities;
using System.Linq;
using System;
using DallaVik.Business.Config.Models;
using Android.Runtime;

namespace DallaVik.Business.Services
{
    public class ArticlesService : BaseFavouritableService<IArticleRepository, Article, ArticlePreviewModel>, IArticlesService
    {
        private readonly IArticlesClient _articlesClient;

        //Used for pulling from server so only one call happens
        private bool _isSyncing;

        [Preserve]
        public ArticlesService(
            IArticlesClient articlesClient,
            IArticleRepository articleRepository,
            IFavouritesClient favouritesClient,
            IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient,
            IAuthenticationService authenticationService,
            ServiceConfig serviceConfig) :
            base(favouritesClient, accountStoreHelper, authenticationService, accountClient, serviceConfig)
        {
            // The base class's EntityRepository holds this article repository, and every method
            // here reads and writes through it.
            EntityRepository = articleRepository;
            _articlesClient = articlesClient;
        }
        
        /// <summary>
        /// Returns false with no changes when no token is available. With a token, ResetRecommended
        /// runs before the loop so that articles missing from the new response lose their flag, and
        /// the rest are written and flagged one by one.
        /// </summary>
        public override async Task<bool> PullFromServerAsync(string languageCode)
        {
            //Only ger recommended because pull all stores them in the SQLITE DB to made local search faster
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (!String.IsNullOrEmpty(authToken))
            {
                var articlePreviewResponses = await _articlesClient.GetRecommendedArticlesMeta(authToken, languageCode);
                EntityRepository.ResetRecommended();

                // Sort orders start at minus the count and rise by one, so three items get -3, -2
                // and -1. While those values hold they sort ahead of the orders from 0 upward
                // written by PullAllRecommendedFromServerAsync.
                int i = -articlePreviewResponses.Count();
                foreach (ArticlePreviewResponse item in articlePreviewResponses)
                {
                    item.SortOrder = i;
                    EntityRepository.UpdateEntity<ArticlePreviewResponse>(item);
                    EntityRepository.MarkRecommended(item.Id, true);

                    i++;
                }
                return true;
            }
            return false;
        }

        public IEnumerable<ArticlePreviewModel> GetRecommendedArticlesMeta()
        {
            // ToList loads every stored article before the filter and sort run in memory; the
            // result holds only flagged articles in ascending SortOrder.
            return Mapper.Map<IEnumerable<ArticlePreviewModel>>(EntityRepository.GetAll().ToList().Where(a => a.IsRecommended).OrderBy(a => a.SortOrder));
        }

        /// <summary>
        /// Online with a token, the requested id is set on the response before UpdateEntity stores
        /// it, and the stored entity is what gets mapped. Offline, or without a token, whatever
        /// GetById returns for the id is mapped instead.
        /// </summary>
        public async Task<ArticleModel> GetArticle(int id)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                if (!String.IsNullOrEmpty(authToken))
                {
                    var articleResponse = await _articlesClient.GetById(authToken, id);
                    articleResponse.Id = id;
                    var article = EntityRepository.UpdateEntity<ArticleResponse>(articleResponse);
                    return Mapper.Map<ArticleModel>(article);
                }
            }
            else
            {
                return Mapper.Map<ArticleModel>(EntityRepository.GetById(id));
            }

            return Mapper.Map<ArticleModel>(EntityRepository.GetById(id));
        }

        /// <summary>
        /// Returns false both when the article is absent and when it is stored with empty
        /// PageContent.
        /// </summary>
        public bool IsStoredLocally(int id)
        {
            var article = EntityRepository.GetById(id);
            return article != null && !String.IsNullOrEmpty(article.PageContent);//Content is used as a flag that all data is in the database so we only pull down missing in batches of x
        }
        
        public async Task<bool> PullAllRecommendedFromServerAsync(string languageCode)
        {
            // While a run is active, a second call returns false at once. The flag is cleared in
            // finally, so it is reset after an exception as well as after a missing token.
            if (CrossConnectivity.Current.IsConnected && !_isSyncing)
            {
                _isSyncing = true;
                try
                {
                    var authToken = await AuthenticationService.GetAuthTokenAsync();
                    if (!String.IsNullOrEmpty(authToken))
                    {
                        var articlePreviewResponses = await _articlesClient.GetAllRecommendedArticles(authToken, languageCode);
                        // Orders count up from 0 in response order, and no recommended flag is
                        // changed here.
                        int i = 0;
                        foreach (ArticlePreviewResponse item in articlePreviewResponses)
                        {
                            item.SortOrder = i;
                            i++;
                            EntityRepository.UpdateEntity<ArticlePreviewResponse>(item);
                        }

                        return true;
                    }
                }
                finally
                {
                    _isSyncing = false;
                }
            }
            return false;
        }

        public IEnumerable<ArticlePreviewModel> GetAllRecommendedArticlesMeta()
        {
            // Returns every stored article whatever its recommended flag, so items still holding
            // the negative orders from PullFromServerAsync come first.
            return Mapper.Map<IEnumerable<ArticlePreviewModel>>(EntityRepository.GetAll().ToList().OrderBy(a => a.SortOrder));
        }
    }
}
