/*
 * Handles link taps in grid content web views. App-scheme links open a grid content page by id,
 * and other links ask before opening the system browser. After each page loads, it runs a script
 * from Constants and then the optional finish callback. The context must derive from the app's
 * base activity, which shows the alerts.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Webkit;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Content;
using DallaVik.ServiceAccess.Config;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Clients
{
    public class DallaVikGridPageWebViewClient : WebViewClient
    {
        private readonly IGridContentService _gridContentService;
        private readonly IDictionaryItemService _dictionary;
        private readonly Context _context;
        private readonly ApiConfig _config;
        private readonly Action _finishLoadAction;

        public DallaVikGridPageWebViewClient(Context context, ApiConfig config, Action finishLoadAction = null)
        {
            _gridContentService = IoC.Container.Resolve<IGridContentService>();
            _dictionary = IoC.Container.Resolve<IDictionaryItemService>();
            _context = context;
            _config = config;
            _finishLoadAction = finishLoadAction;
        }

        #region Implements

        /// <summary>
        /// Both overloads share FollowLink, because Android calls one or the other depending on its
        /// version.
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
            // Invoked on every finished page, including later navigations and not just the first;
            // a null callback is skipped.
            _finishLoadAction?.Invoke();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true in every case, so the web view itself never loads a tapped link.
        /// </summary>
        private bool FollowLink(string url)
        {
            if (url.StartsWith(Constants.DallaVikScheme))
            {
                // The grid id is the link's host, so the scheme followed by 7 or by 7/ gives 7; a
                // non-numeric host throws FormatException.
                var gridId = Convert.ToInt32(Android.Net.Uri.Parse(url).Host);
                // Unlike articles, grid pages have no local-copy check here: without a connection
                // only the alert is shown.
                if (CrossConnectivity.Current.IsConnected)
                {
                    var intent = new Intent(_context, typeof(GridContentPageActivity));
                    intent.PutExtra(EIntentExtra.NodeId.ToString(), gridId.ToString());
                    _context.StartActivity(intent);
                    return true;
                }

                ((Activities.Base.BaseActivity) _context).ShowInternetConnectionAlert();
            }
            else
                ((Activities.Base.BaseActivity) _context).AlertDialog(
                    _dictionary.Get("ExternalModalLinkTitle"),
                    _dictionary.Get("ExternalModalLinkSubTitle") + " " + _dictionary.Get("ExternalModalLinkInstruction"),
                    _dictionary.Get("ExternalModalLinkCancelButtonText"),
                    _dictionary.Get("ExternalModalLinkContinueButtonText"),
                    onPositiveButtonClick: () =>
                    {
                        // Reached only through the continue button of the confirmation dialog.
                        var intent = new Intent(Intent.ActionView);
                        intent.SetData(Android.Net.Uri.Parse(url));
                        _context.StartActivity(intent);
                    });
            return true;
        }

        #endregion
    }
}
