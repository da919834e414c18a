/*
 * Holds the options an article card adapter reads: unfavourite removal, favourites callback, card
 * type.
 */
using System;
using DallaVik.Droid.App.Enums;

namespace DallaVik.Droid.UI.Adapters.Settings
{
    public class ArticleAdapterSettings
    {
        public bool RemoveOnUnfavourite { get; set; }
        public Action FavouritesClickCallback { get; set; }
        public EArticleCardType CardType { get; set; }
    }
}
