/*
 * Holds the options a quote card adapter reads: unfavourite removal, favourites callback, card
 * type.
 */
using System;
using DallaVik.Droid.App.Enums;

namespace DallaVik.Droid.UI.Adapters.Settings
{
    public class QuoteAdapterSettings
    {
        public bool RemoveOnUnfavourite { get; set; }
        public Action FavouritesClickCallback { get; set; }
        public EQuoteCardType CardType { get; set; }
    }
}
