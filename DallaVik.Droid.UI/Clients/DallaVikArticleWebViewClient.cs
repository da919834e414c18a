/*
 * Handles link taps in article web views. Links with the app scheme open another article in
 * ArticleActivity, and other links first ask the user before opening the system browser. After
 * each page loads, a script from Constants runs in the page. The context must be an
 * ArticleActivity, since the alerts are shown through it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Webkit;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Article;
using DallaVik.ServiceAccess.Config;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Clients
{
    public class DallaVikArticleWebViewClient : WebViewClient
    {
        private readonly IArticlesService _articleService;
        private readonly IDictionaryItemService _dictionary;
        private readonly Context _context;
        private ApiConfig _config;

        public DallaVikArticleWebViewClient(Context context, ApiConfig config)
        {
            _articleService = IoC.Container.Resolve<IArticlesService>();
            _dictionary = IoC.Container.Resolve<IDictionaryItemService>();
            _context = context;
            _config = config;
        }

        #region Methods

        #region Overridden Methods

        /// <summary>
        /// Both overloads route to FollowLink; newer Android versions call the request version and
        /// older ones call the string version.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return FollowLink(request.Url.ToString());
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return FollowLink(url);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            view.LoadUrl(Constants.LinkJs);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Always returns true, so the web view never navigates by itself; every link is either
        /// handled here or dropped.
        /// </summary>
        private bool FollowLink(string url)
        {
            if (url.StartsWith(Constants.DallaVikScheme))
            {
                // The id is the link's host; for example, the scheme followed by 42 or by 42/
                // gives 42. A non-numeric host makes Convert throw.
                var articleId = Convert.ToInt32(Android.Net.Uri.Parse(url).Host);
                // Offline, an article still opens if it is stored locally; otherwise the
                // connection alert shows and nothing opens.
                if (CrossConnectivity.Current.IsConnected || _articleService.IsStoredLocally(articleId))
                {
                    var intent = new Intent(_context, typeof(ArticleActivity));
                    intent.PutExtra(EIntentExtra.ArticleId.ToString(), articleId);
                    intent.PutExtra(EIntentExtra.FlowerImage.ToString(), Resource.Drawable.Flower1Top);
                    _context.StartActivity(intent);
                    return true;
                }

                ((ArticleActivity) _context).ShowInternetConnectionAlert();
            }
            else
                ((ArticleActivity) _context).AlertDialog(
                    _dictionary.Get("ExternalModalLinkTitle"),
                    _dictionary.Get("ExternalModalLinkSubTitle") + " " + _dictionary.Get("ExternalModalLinkInstruction"),
                    _dictionary.Get("ExternalModalLinkCancelButtonText"),
                    _dictionary.Get("ExternalModalLinkContinueButtonText"),
                    onPositiveButtonClick: () =>
                    {
                        // Runs only on the continue button; cancel leaves the user in the app.
                        var intent = new Intent(Intent.ActionView);
                        intent.SetData(Android.Net.Uri.Parse(url));
                        _context.StartActivity(intent);
                    });
            return true;
        }

        #endregion

        #endregion
    }
}
