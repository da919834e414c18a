/*
 * Reads article content from the server. Two calls list article previews for a language and one
 * fetches a full article by id. Every call carries the caller's bearer token and turns a 2xx reply
 * into typed objects. A failed status becomes a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses.Article;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public class ArticlesClient : BaseClient, IArticlesClient
    {
        private const string GET_RECOMMENDED_ARTICLES_ROUTE = "umbraco/api/ContentApi/GetRecommendedArticles?languageCode={0}";
        private const string GET_ARTICLE_ROUTE = "umbraco/api/ContentApi/GetArticle/{0}";
        private const string GET_ALL_ARTICLES_ROUTE = "/umbraco/api/ContentApi/GetAllRecommendedArticles?languageCode={0}";

        [Android.Runtime.Preserve]
        public ArticlesClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Parses the body as a sequence of ArticlePreviewResponse. The language code is inserted
        /// into the query string unescaped.
        /// </summary>
        public async Task<IEnumerable<ArticlePreviewResponse>> GetRecommendedArticlesMeta(string authToken, string languageCode)
        {
            var response = await GetAsync(string.Format(GET_RECOMMENDED_ARTICLES_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<ArticlePreviewResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get recommeded articles");
        }

        /// <summary>
        /// The id fills the path segment, so id 12 gives ".../GetArticle/12".
        /// </summary>
        public async Task<ArticleResponse> GetById(string authToken, int id)
        {
            var response = await GetAsync(string.Format(GET_ARTICLE_ROUTE, id), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ArticleResponse>(await response.Content.ReadAsStringAsync());
            }

            // The body is read only on failure, so that the exception text carries the server's
            // reply. The success flag written into the message is therefore always false.
            var responseContent = await response.Content.ReadAsStringAsync();
            throw new Exception("Cant get article, success:"+response.IsSuccessStatusCode+" response:"+responseContent);
        }

        /// <summary>
        /// Uses the same preview type as GetRecommendedArticlesMeta, but a different route.
        /// </summary>
        public async Task<IEnumerable<ArticlePreviewResponse>> GetAllRecommendedArticles(string authToken, string languageCode){

            var response = await GetAsync(string.Format(GET_ALL_ARTICLES_ROUTE, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<ArticlePreviewResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get all recommended articles");
        }
    }
}
