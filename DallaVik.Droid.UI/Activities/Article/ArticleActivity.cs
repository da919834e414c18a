/*
 * Shows one article. It reads the article id and a preformatted meta line from the launching
 * intent, shows that meta line at once, then loads the full article from the articles service on a
 * background task. When the load returns and the activity is still open, it builds a preview model
 * holding the id and favourite flag for the favouritable base class. It then fills the tag chips,
 * hero image, title, meta text and an HTML web view on the UI thread. A failed load shows an error
 * alert that closes the screen when dismissed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using Com.Google.Android.Flexbox;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Clients;
using DallaVik.ServiceAccess.Config;
using Unity;
using Object = Java.Lang.Object;

namespace DallaVik.Droid.UI.Activities.Article
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class ArticleActivity : BaseFavouritableActivity<ArticlePreviewModel, IArticlesService>
    {
        /// <summary>
        /// Null until the background load in OnCreate completes; SetContentTags and
        /// PopulateArticleUI read it, so they only run after that load.
        /// </summary>
        private ArticleModel _article;
        private readonly ApiConfig _config;
        /// <summary>
        /// Meta text supplied by the caller; it may be null or empty, in which case
        /// PopulateArticleUI falls back to the article's own date and read-time text.
        /// </summary>
        private string _articleMeta;
        private int _articleId;
        private int _articleColorResId;
        private TextView _tvMetaData;
        private FlexboxLayout _contentTags;

        /// <summary>
        /// Services are resolved at construction, so EntityService and the config are ready before
        /// any lifecycle method runs.
        /// </summary>
        public ArticleActivity()
        {
            EntityService = IoC.Container.Resolve<IArticlesService>();
            _config = IoC.Container.Resolve<ApiConfig>();
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.article_activity);
            // Both integer extras default to 0 when the caller did not supply them.
            _articleId = Intent.GetIntExtra(EIntentExtra.ArticleId.ToString(), 0);
            _articleColorResId = Intent.GetIntExtra(EIntentExtra.ArticleColor.ToString(), 0);
            _articleMeta = Intent.GetStringExtra(EIntentExtra.ArticleMetaReadTime.ToString());
            _tvMetaData = FindViewById<TextView>(Resource.Id.tv_article_meta_dateandreadtime);
            // Showing the caller's meta text here fills that line while the article is still
            // loading.
            _tvMetaData.Text = _articleMeta;

            base.OnCreate(savedInstanceState);

            // The service call runs off the UI thread, so nothing inside may touch views directly.
            Task.Run(async () =>
            {
                try
                {
                    _article = await EntityService.GetArticle(_articleId);

                    // The user can leave while the request is pending, so the model and views are
                    // only built for a live activity.
                    if (!IsFinishing && !IsDestroyed)
                    {
                        ViewModel = new ArticlePreviewModel
                        {
                            Id = _article.Id,
                            IsFavourite = _article.IsFavourite
                        };

                        // PopulateArticleUI posts its own work to the UI thread, so it is safe to
                        // call from this task.
                        PopulateArticleUI();
                    }
                }
                catch (Exception ex)
                {
                    // The alert must be shown on the UI thread; Finish runs when it is dismissed,
                    // so a failed load never leaves an empty article screen.
                    RunOnUiThread(() =>
                    {
                        ShowUnexpectedErrorAlert(ex, () => { Finish(); });
                    });
                }
            });
        }

        protected override void SetupUI()
        {
            BindNavBack(FinishActivityWithAnimation);
        }

        /// <summary>
        /// Adds one upper-cased 11sp chip per tag to the flexbox, using the tag background and
        /// padding from dimension resources; a null or empty tag list hides the container.
        /// </summary>
        private void SetContentTags()
        {
            _contentTags = FindViewById<FlexboxLayout>(Resource.Id.ContentTags);
            if (_article.ContentTags != null && _article.ContentTags.Any())
            {
                // GetDimension returns pixels as a float, which is truncated to whole pixels for
                // SetPadding.
                var sidePadding = (int)Resources.GetDimension(Resource.Dimension.content_tags_side_padding);
                var topBottomPadding = (int)Resources.GetDimension(Resource.Dimension.content_tags_top_bottom_padding);
                foreach (var tag in _article.ContentTags)
                {
                    var textView = new AppCompatTextView(this)
                    {
                        Text = tag.DisplayText.ToUpper(),
                        TextSize = 11f
                    };
                    textView.SetBackgroundResource(Resource.Drawable.ContentTagBackground);
                    textView.SetPadding(sidePadding, topBottomPadding, sidePadding, topBottomPadding);
                    _contentTags.AddView(textView);
                }
            }
            else
            {
                _contentTags.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// All view updates are wrapped in RunOnUiThread because the caller is the background load
        /// task.
        /// </summary>
        private void PopulateArticleUI()
         {
            RunOnUiThread(() =>
            {
                SetContentTags();

                ImageView imageView = FindViewById<ImageView>(Resource.Id.iv_background);
                RequestOptions requestOptions = new RequestOptions();
                requestOptions.CenterCrop();
                Glide.With(this)
                    .Load(_article.HeroImageUrl)
                    .Apply(requestOptions)
                    .Into(imageView);
                FindViewById<TextView>(Resource.Id.tv_article_title).Text = _article.Title;
                // An empty or null caller value is replaced, e.g. an intent without the meta extra
                // shows the article's DateAndReadTimeText instead.
                _tvMetaData.Text = string.IsNullOrEmpty(_articleMeta) ? _article.DateAndReadTimeText : _articleMeta;
                var webView = FindViewById<WebView>(Resource.Id.article_web_view);
                webView.Settings.JavaScriptEnabled = true;
                webView.SetWebViewClient(new DallaVikArticleWebViewClient(this, _config));
                // The article body is the only format argument, so it is inserted wherever the
                // template places its first placeholder.
                var htmlContent = string.Format(Constants.HtmlTemplate, _article.PageContent);
                // Using the website URL as the base lets relative links and resources in the
                // article resolve against the site.
                webView.LoadDataWithBaseURL(_config.WebsiteUrl, htmlContent, Constants.MimeTypeCharSet, null, null);

                // Bound last, after ViewModel has been set by the load.
                BindFavouriteIcon();
            });
        }

        /// <summary>
        /// The override has an empty body, so this activity takes no action in this hook.
        /// </summary>
        protected override void _setAnswersFavourite()
        {
            return;
        }
    }
}
