/*
 * Holds the options a mindfulness card adapter reads: unfavourite removal, favourites callback,
 * card type.
 */
using System;
using DallaVik.Droid.App.Enums;

namespace DallaVik.Droid.UI.Adapters.Settings
{
    public class MindfulnessAdapterSettings
    {
        public bool RemoveOnUnfavourite { get; set; }
        public Action FavouritesClickCallback { get; set; }
        public EMindfulnessCardType CardType { get; set; }
    }
}
