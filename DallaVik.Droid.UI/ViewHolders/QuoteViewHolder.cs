/*
 * Holds the views of a quote card together with the two drawables that show whether the quote is a
 * favourite. The constructor finds every view by id and loads both icon drawables when the holder
 * is created. A rebind can therefore switch the icon by giving FavouriteIcon one of the stored
 * drawables, with no resource lookup.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

using RecyclerView = Android.Support.V7.Widget.RecyclerView;

namespace DallaVik.Droid.UI.ViewHolders.Quote
{
    /// <summary>
    /// ViewHolder for the quote cards; the date views are absent on the card without a date
    /// </summary>
    public class QuoteViewHolder : RecyclerView.ViewHolder
    {
        public bool EventsBound { get; set; }

        public TextView Quote { get; set; }
        public TextView Quotee { get; set; }
        /// <summary>
        /// The card layout without a date has no such ids, so FindViewById returns null there and
        /// both date properties stay null.
        /// </summary>
        public TextView QuoteDateDay { get; set; }
        public TextView QuoteDateMonth { get; set; }
        public ImageView FavouriteIcon { get; set; }

        public Drawable FavouriteIconSelected { get; set; }
        public Drawable FavouriteIconUnselected { get; set; }

        public QuoteViewHolder(Context context, View itemView) : base(itemView)
        {
            Quote = itemView.FindViewById<TextView>(Resource.Id.tv_quote);
            Quotee = itemView.FindViewById<TextView>(Resource.Id.tv_quotee);
            QuoteDateDay = itemView.FindViewById<TextView>(Resource.Id.tv_quote_date_day);
            QuoteDateMonth = itemView.FindViewById<TextView>(Resource.Id.tv_quote_date_month);
            FavouriteIcon = itemView.FindViewById<ImageView>(Resource.Id.iv_icon_favourite);

            // Loaded with a null theme, so theme attributes in these drawables are not resolved.
            FavouriteIconSelected = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.favourite_icon_selected, null);
            FavouriteIconUnselected = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.favourite_icon, null);
        }
    }
}
