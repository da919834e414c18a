/*
 * Favourites grouped by kind: mindfulness modules with their favourite dates, article previews and
 * quotes.
 */
using DallaVik.ServiceAccess.Responses.Article;
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses.Favourites
{
    public class FavouritesResponse
    {
        public IEnumerable<MindfulnessFavouritesResponse> MindfulnessModules { get; set; }
        public IEnumerable<ArticlePreviewResponse> Articles { get; set; }
        public IEnumerable<QuoteResponse> Quotes { get; set; }
    }
}
