/*
 * Articles with favourites from IBaseFavouritableService: recommended previews, full articles
 * fetched by id asynchronously, a check for local storage, and a pull of all recommended articles
 * per language.
 */
using DallaVik.Business.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IArticlesService 
        : IBaseFavouritableService<ArticlePreviewModel>
    {
        IEnumerable<ArticlePreviewModel> GetRecommendedArticlesMeta();
        IEnumerable<ArticlePreviewModel> GetAllRecommendedArticlesMeta();
        Task<ArticleModel> GetArticle(int id);
        bool IsStoredLocally(int id);
        Task<bool> PullAllRecommendedFromServerAsync(string languageCode);
    }
}
