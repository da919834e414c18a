/*
 * Shows article preview cards in a RecyclerView. Each card shows the title, teaser, metadata, an
 * optional coloured underline, content tags, an image loaded with Glide, and a favourite icon
 * tinted by state. A card click opens ArticleActivity. A favourite click flips the model's flag at
 * once, saves it through IArticlesService on a background task, optionally drops the row when it
 * is unfavourited, and then calls the settings callback on the UI thread. ArticleAdapterSettings
 * picks the card layout and whether unfavourited rows are removed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Article;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.ViewHolders;

namespace DallaVik.Droid.UI.Adapters.Articles
{
    public class ArticlePreviewAdapter : RecyclerView.Adapter
    {
        private readonly Activity _context;
        private readonly IArticlesService _articlesService;
        private readonly ArticleAdapterSettings _settings;
        /// <summary>
        /// Dimension resources resolved to pixels and truncated to int, used as the horizontal and
        /// vertical padding of each tag.
        /// </summary>
        private readonly int _horizontalTagPadding;
        private readonly int _verticalTagPadding;
        /// <summary>
        /// Both tints are resolved once here rather than on every bind.
        /// </summary>
        private readonly Color _favouriteSelectedColor;
        private readonly Color _favouriteUnselectedColor;

        private List<ArticlePreviewModel> _articles;

        public override int ItemCount => _articles.Count;

        public ArticlePreviewAdapter(Activity context, IArticlesService articlesService, List<ArticlePreviewModel> articles, ArticleAdapterSettings settings)
        {
            _context = context;
            _articlesService = articlesService;
            _articles = articles;
            _settings = settings;

            _favouriteSelectedColor = new Color(ContextCompat.GetColor(_context, Resource.Color.favourite_tint));
            _favouriteUnselectedColor = new Color(ContextCompat.GetColor(_context, Resource.Color.dc_light_gray));
            _horizontalTagPadding = (int)_context.Resources.GetDimension(Resource.Dimension.dp_8);
            _verticalTagPadding = (int)_context.Resources.GetDimension(Resource.Dimension.dp_4);
        }

        /// <summary>
        /// Keeps the caller's list rather than a copy; removing an unfavourited row later edits
        /// that same list.
        /// </summary>
        public void UpdateArticles(List<ArticlePreviewModel> articles)
        {
            _articles = articles;
            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ArticlePreviewViewHolder;
            var article = _articles[position];

            vh.Title.Text = article.Title;
            vh.Teaser.Text = article.Teaser;
            vh.MetaData.Text = article.DateAndReadTimeText;
            // Only card layouts that contain an underline get one; the colour comes from each
            // article's own colour resource.
            vh.Underline?.SetBackgroundColor(new Color(ContextCompat.GetColor(_context, article.ColorResId)));
            AddContentTags(vh, article);

            var requestOptions = new RequestOptions();
            // Crops the image to fill the view, keeping its aspect ratio.
            requestOptions.CenterCrop();
            Glide.With(_context)
                .Load(article.ImageUrl)
                .Apply(requestOptions)
                .Into(vh.Image);

            if (article.IsFavourite)
            {
                // Mutate gives this drawable its own state, so the colour filter does not change
                // other drawables that share it.
                vh.FavouriteIconSelected.Mutate();
                vh.FavouriteIconSelected.SetColorFilter(_favouriteSelectedColor, PorterDuff.Mode.SrcIn);
                vh.FavouriteIcon.SetImageDrawable(vh.FavouriteIconSelected);
            }
            else
            {
                vh.FavouriteIconUnselected.Mutate();
                vh.FavouriteIconUnselected.SetColorFilter(_favouriteUnselectedColor, PorterDuff.Mode.SrcIn);
                vh.FavouriteIcon.SetImageDrawable(vh.FavouriteIconUnselected);
            }

            // Holders are reused, so both handlers are attached once per holder. Each handler
            // looks up the article through LayoutPosition when clicked, not through the position
            // it was first bound with.
            if (!vh.EventsBound)
            {
                vh.EventsBound = true;
                vh.Container.Click += (sender, e) =>
                {
                    var selected = _articles[vh.LayoutPosition];
                    var intent = new Intent(_context, typeof(ArticleActivity));
                    // ArticleActivity gets the id, the colour resource id and the ready-made date
                    // and read-time text, so it can show them without recomputing them.
                    intent.PutExtra(EIntentExtra.ArticleId.ToString(), selected.Id);
                    intent.PutExtra(EIntentExtra.ArticleColor.ToString(), selected.ColorResId);
                    intent.PutExtra(EIntentExtra.ArticleMetaReadTime.ToString(), selected.DateAndReadTimeText);
                    _context.StartActivity(intent);
                };

                vh.FavouriteIcon.Click += (sender, e) =>
                {
                    var selected = _articles[vh.LayoutPosition];
                    // The flag flips and the row redraws before the save, so the icon changes
                    // right away even though the service call runs later on a background task.
                    selected.IsFavourite = !selected.IsFavourite;
                    _context.RunOnUiThread(() => NotifyItemChanged(vh.LayoutPosition));
                    Task.Run(() =>
                    {
                        // The flipped value is saved together with the current culture.
                        _articlesService.SetIsFavourite(LanguageHelper.GetCurrentCulture(), selected.Id, selected.IsFavourite);

                        // A row is removed only when the article has just been unfavourited and
                        // the settings ask for it.
                        if (!selected.IsFavourite && _settings.RemoveOnUnfavourite)
                        {
                            _context.RunOnUiThread(() =>
                            {
                                // Runs on the UI thread, so the list change and the removal notice
                                // happen together. The position is read when this code runs.
                                _articles.RemoveAt(vh.LayoutPosition);
                                NotifyItemRemoved(vh.LayoutPosition);
                            });
                        }

                        _context.RunOnUiThread(() =>
                        {
                            // Runs after the save, whether or not the row was removed.
                            _settings.FavouritesClickCallback?.Invoke();
                        });
                    });
                };
            }
        }

        /// <summary>
        /// Leaves the card untouched when its layout has no tag container. Otherwise it clears tags
        /// left from an earlier binding first, so a recycled holder never shows old tags, and with
        /// no tags the container stays empty.
        /// </summary>
        private void AddContentTags(ArticlePreviewViewHolder vh, ArticlePreviewModel article)
        {
            if (vh.ContentTags == null)
                return;

            vh.ContentTags.RemoveAllViews();
            if (article.ContentTags == null)
                return;

            foreach (var tag in article.ContentTags)
            {
                var text = new AppCompatTextView(_context)
                {
                    Text = tag.DisplayText.ToUpper(),
                    TextSize = 11
                };
                text.SetBackgroundResource(Resource.Drawable.contenttag_background_grey);
                text.SetPadding(_horizontalTagPadding, _verticalTagPadding, _horizontalTagPadding, _verticalTagPadding);
                vh.ContentTags.AddView(text);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;
            // The row type is ignored, so every row in one adapter uses the same card. Vertical
            // picks the vertical card, and Large or any other value picks the default card.
            switch (_settings.CardType)
            {
                case EArticleCardType.Vertical:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.card_article_preview_vertical, parent, false);
                    break;
                case EArticleCardType.Large:
                default:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.card_article_preview, parent, false);
                    break;
            }
            return new ArticlePreviewViewHolder(view, _context);
        }
    }
}
