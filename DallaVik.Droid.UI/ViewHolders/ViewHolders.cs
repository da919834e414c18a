/*
 * Holds cached child-view references for list rows on the module, article, settings and
 * data-measurement screens. Each constructor runs once for an inflated row view, looks up its
 * child views by resource id and stores them in settable properties. Later binding code can then
 * update a recycled row without searching the view tree again. The module and article holders also
 * take a Context, used only to load their drawables up front. Three holders derive from
 * RecyclerView.ViewHolder and pass the row view to the base; the measurement holder is a plain
 * object that also carries per-row state.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Com.Google.Android.Flexbox;

using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Android.Graphics;

namespace DallaVik.Droid.UI.ViewHolders
{
    /// <summary>
    /// ViewHolder for the module list items found on the module list screen
    /// </summary>
    public class MindfulnessModuleViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Starts false, and the constructor never sets it; it is a flag for the holder's owner to
        /// set and read across rebinds of the same holder.
        /// </summary>
        public bool EventsBound { get; set; }

        public TextView Title { get; set; }
        public TextView Length { get; set; }
        public LinearLayout Container { get; set; }
        public TextView Detail { get; set; }
        public ProgressBar ProgressBar { get; set; }
        public ImageView Icon { get; set; }
        public RelativeLayout ActionButton { get; set; }
        public ImageView FavouriteIcon { get; set; }

        /// <summary>
        /// Drawables come in pairs: selected and unselected for the favourite icon, and play and
        /// download variants for both the action icon and the progress bar. Binding code can switch
        /// a row between states by assigning one of the pair.
        /// </summary>
        public Drawable FavouriteIconUnselected { get; set; }
        public Drawable FavouriteIconSelected { get; set; }
        public Drawable ProgressDrawablePlay { get; set; }
        public Drawable ProgressDrawableDownload { get; set; }
        public Drawable PlayIcon { get; set; }
        public Drawable DownloadIcon { get; set; }
        public FlexboxLayout ContentTags { get; set; }

        /// <summary>
        /// The context is used only for its Resources. Each lookup returns null if the id is absent
        /// from the inflated layout, so a layout without one of these ids leaves that property
        /// null.
        /// </summary>
        public MindfulnessModuleViewHolder(View itemView, Context context) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.mindful_module_title);
            Length = itemView.FindViewById<TextView>(Resource.Id.mindful_module_length);
            Detail = itemView.FindViewById<TextView>(Resource.Id.mindful_module_detail);
            ProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.mindful_progress);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.module_icon);
            ActionButton = itemView.FindViewById<RelativeLayout>(Resource.Id.mindful_download);
            FavouriteIcon = itemView.FindViewById<ImageView>(Resource.Id.favouriteIcon);

            // Cache icons in the View Holder for performance
            FavouriteIconSelected = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.favourite_icon_selected, null);
            // Passing null as the theme loads each drawable without a Resources.Theme, so theme
            // attributes inside the drawable are not resolved against the activity theme.
            FavouriteIconUnselected = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.favourite_icon, null);
            PlayIcon = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.play, null);
            DownloadIcon = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.icon_download, null);
            // The progress bar has separate drawables for the play and the download state,
            // matching the PlayIcon and DownloadIcon pair.
            ProgressDrawablePlay = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.custom_progress, null);
            ProgressDrawableDownload = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.download_progress, null);

            Container = itemView.FindViewById<LinearLayout>(Resource.Id.mindful_module_container);
            // ContentTags is a FlexboxLayout, so any tag views added to it can wrap onto extra
            // lines instead of overflowing one row.
            ContentTags = itemView.FindViewById<FlexboxLayout>(Resource.Id.contentTags);
        }
    }

    /// <summary>
    /// ViewHolder for the article list items found on the article list screen
    /// </summary>
    public class ArticlePreviewViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Like the module holder's flag, this starts false and only the holder's owner changes it.
        /// </summary>
        public bool EventsBound { get; set; }

        public TextView Title { get; set; }
        public TextView Teaser { get; set; }
        public TextView MetaData { get; set; }
        public ImageView Image { get; set; }
        public ImageView ClockIcon { get; set; }
        public View Underline { get; set; }
        public LinearLayout Container { get; set; }
        public ImageView FavouriteIcon { get; set; }

        public Drawable FavouriteIconSelected { get; set; }
        public Drawable FavouriteIconUnselected { get; set; }
        public FlexboxLayout ContentTags { get; set; }

        /// <summary>
        /// Follows the module holder's pattern, but only the two favourite drawables are preloaded.
        /// </summary>
        public ArticlePreviewViewHolder(View itemView, Context context) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.Headline);
            Teaser = itemView.FindViewById<TextView>(Resource.Id.Teaser);
            MetaData = itemView.FindViewById<TextView>(Resource.Id.meta_data);
            Image = itemView.FindViewById<ImageView>(Resource.Id.Image);
            ClockIcon = itemView.FindViewById<ImageView>(Resource.Id.clock_icon);
            // The non-generic lookup returns a plain View, which is all the underline needs, so no
            // typed cast is applied.
            Underline = itemView.FindViewById(Resource.Id.underline);
            Container = itemView.FindViewById<LinearLayout>(Resource.Id.article_container);
            FavouriteIcon = itemView.FindViewById<ImageView>(Resource.Id.favouriteIcon);

            FavouriteIconSelected = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.favourite_icon_selected, null);
            FavouriteIconUnselected = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.favourite_icon, null);
            ContentTags = itemView.FindViewById<FlexboxLayout>(Resource.Id.contentTags);
        }
    }

    /// <summary>
    /// ViewHolder for the data measurement list items found on the data measurement screen
    /// </summary>
    public class AddDataMeasurementViewHolder
    {
        /// <summary>
        /// Not a RecyclerView.ViewHolder. It has no base class tying it to an item view or adapter
        /// position, so whoever creates it must keep it paired with its row view.
        /// </summary>
        public LinearLayout Layout { get; set; }
        public EditText Input { get; set; }
        public TextView Error { get; set; }
        public TextView Label { get; set; }
        public ImageView LabelColor { get; set; }
        public TextView Unit { get; set; }
        /// <summary>
        /// MeasurementId, IsDisclosed and IsError are row state rather than view references. They
        /// start at 0 and false, and no constructor sets them.
        /// </summary>
        public int MeasurementId { get; set; }

        public TextView DisclosureHeaderValue { get; set; }
        public ImageView DisclosureIcon { get; set; }
        public ImageView ErrorIcon { get; set; }
        public LinearLayout DisclosureHeader { get; set; }
        public bool IsDisclosed { get; set; }
        public bool IsError { get; set; }

        /// <summary>
        /// Needs no Context because it caches no drawables; every property is a direct child lookup
        /// on the given view.
        /// </summary>
        public AddDataMeasurementViewHolder(View view)
        {
            Label = view.FindViewById<TextView>(Resource.Id.field_label);
            Input = view.FindViewById<EditText>(Resource.Id.field_value_text);
            Layout = view.FindViewById<LinearLayout>(Resource.Id.field_value);
            Error = view.FindViewById<TextView>(Resource.Id.field_error);
            Unit = view.FindViewById<TextView>(Resource.Id.field_unit);
            LabelColor = view.FindViewById<ImageView>(Resource.Id.field_color);

            // Second group of lookups: the header row with its value text and dropdown icon, plus
            // the error icon. These views pair with the IsDisclosed and IsError flags.
            DisclosureHeader = view.FindViewById<LinearLayout>(Resource.Id.field_header);
            DisclosureHeaderValue = view.FindViewById<TextView>(Resource.Id.field_header_value);
            DisclosureIcon = view.FindViewById<ImageView>(Resource.Id.field_header_dropdown_icon);
            ErrorIcon = view.FindViewById<ImageView>(Resource.Id.field_error_icon);
        }
    }

    /// <summary>
    /// ViewHolder for the settings list items found on the settings screen
    /// </summary>
    public class SettingsOptionViewHolder : RecyclerView.ViewHolder
    {
        public TextView Text { get; set; }
        public ImageView Icon { get; set; }
        public LinearLayout Container { get; set; }

        public bool EventsBound { get; set; }

        /// <summary>
        /// Takes no Context because, unlike the module and article holders, it preloads no
        /// drawables.
        /// </summary>
        public SettingsOptionViewHolder(View itemView) : base(itemView)
        {
            Text = itemView.FindViewById<TextView>(Resource.Id.moreArticleSetting);

            Icon = itemView.FindViewById<ImageView>(Resource.Id.moreArticleImageSetting);
            Container = itemView.FindViewById<LinearLayout>(Resource.Id.moreArticleContainerSetting);
        }
    }
}
