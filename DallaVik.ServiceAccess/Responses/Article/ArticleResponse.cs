/*
 * A full article, with its id, header fields and page body as a string; GetContentGridPage returns
 * this shape.
 */
using DallaVik.Data.Interfaces;

namespace DallaVik.ServiceAccess.Responses.Article
{
    public class ArticleResponse : IIdentifiable
    {
        public int Id { get; set; }
        public ArticleHeaderResponse HeaderModel { get; set; }
        public string PageContent { get; set; }
    }
}
