/*
 * Generic base for detail screens with a favourite toggle. ViewModel is cast to IFavouritable and
 * IIdentifiable, and EntityService to IBaseFavouritableService<TModel>, so both types must
 * implement those. The icons and colours are loaded in OnCreate. BindFavouriteIcon should be
 * called after ViewModel is set, because it draws the current state at once. Each tap flips the
 * flag, saves it with the current culture and the item id, redraws the icon and calls
 * _setAnswersFavourite only when the item has just become a favourite.
 */
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using DallaVik.Data.Interfaces;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Helpers;
using Android.Runtime;

namespace DallaVik.Droid.UI.Activities.Base
{
    public abstract class BaseFavouritableActivity<TModel, TService> : BaseAuthenticatedActivity
    {
        protected TModel ViewModel { get; set; }
        protected TService EntityService { get; set; }

        private Drawable _favouriteIconUnselected;
        private Drawable _favouriteIconSelected;
        private Color _favouriteSelectedColor;
        private Color _favouriteUnselectedColor;
        private ImageView _favouriteIcon;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            _favouriteIconSelected = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.R_icon_remove_favourites, null);
            _favouriteIconUnselected = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.R_icon_add_favourites, null);
            _favouriteSelectedColor = new Color(ContextCompat.GetColor(this, Resource.Color.C_FFCC00));
            _favouriteUnselectedColor = new Color(ContextCompat.GetColor(this, Resource.Color.C_707070));
            _favouriteIcon = FindViewById<ImageView>(Resource.Id.I_Favourite);
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Mutate gives the drawable its own state, so the colour filter does not spread to other
        /// drawables loaded from the same resource. A favourite shows the remove icon tinted with
        /// the selected colour, and any other item shows the add icon tinted with the unselected
        /// colour.
        /// </summary>
        private void SetFavouriteIcon(ImageView favouriteIcon)
        {
            if ((ViewModel as IFavouritable).IsFavourite)
            {
                _favouriteIconSelected.Mutate();
                _favouriteIconSelected.SetColorFilter(_favouriteSelectedColor, PorterDuff.Mode.SrcIn);
                favouriteIcon.SetImageDrawable(_favouriteIconSelected);
            }
            else
            {
                _favouriteIconUnselected.Mutate();
                _favouriteIconUnselected.SetColorFilter(_favouriteUnselectedColor, PorterDuff.Mode.SrcIn);
                favouriteIcon.SetImageDrawable(_favouriteIconUnselected);
            }
        }

        protected void BindFavouriteIcon()
        {
            SetFavouriteIcon(_favouriteIcon);

            _favouriteIcon.Click += (sender, e) =>
            {
                // Taps made before ViewModel is set are ignored.
                if (ViewModel != null)
                {
                    (ViewModel as IFavouritable).IsFavourite = !(ViewModel as IFavouritable).IsFavourite;
                    (EntityService as IBaseFavouritableService<TModel>).SetIsFavourite(LanguageHelper.GetCurrentCulture(), (ViewModel as IIdentifiable).Id, (ViewModel as IFavouritable).IsFavourite);
                    SetFavouriteIcon(_favouriteIcon);

                    if ((ViewModel as IFavouritable).IsFavourite)
                    {
                        _setAnswersFavourite();
                    }
                }
            };
        }

        /// <summary>
        /// Called only when an item turns into a favourite, not when it is removed.
        /// </summary>
        protected abstract void _setAnswersFavourite();
    }
}
