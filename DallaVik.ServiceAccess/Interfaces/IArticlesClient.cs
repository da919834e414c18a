/*
 * Declares article lookups: two recommended-preview lists that take a language code, and a single
 * article fetched by its numeric id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses.Article;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IArticlesClient
    {
        Task<IEnumerable<ArticlePreviewResponse>> GetRecommendedArticlesMeta(string authToken, string languageCode);

        Task<ArticleResponse> GetById(string authToken, int id);

        Task<IEnumerable<ArticlePreviewResponse>> GetAllRecommendedArticles(string authToken, string languageCode);
    }
}
