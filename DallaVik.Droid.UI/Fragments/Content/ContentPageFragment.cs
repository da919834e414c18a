/*
 * Displays article HTML in a WebView, wrapping the page content in a shared template and loading
 * it against the configured website URL.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Models;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Clients;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.ServiceAccess.Config;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Fragments.Content
{
    public class ContentPageFragment : BaseFragment
    {
        private WebView _webView;
        private readonly ApiConfig _config;
        private readonly Action _finishLoadAction;
        
        public ContentPageFragment(Action finishLoadAction) {
            _finishLoadAction = finishLoadAction;
            // Taken from the IoC container. Its website URL becomes the base that relative links
            // in the article resolve against.
            _config = IoC.Container.Resolve<ApiConfig>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var view = inflater.Inflate(Resource.Layout.content_layout, container, false);

            _webView = view.FindViewById<WebView>(Resource.Id.content);

            return view;
        }
        
        /// <summary>
        /// Must be called after OnCreateView, since _webView is assigned only there. JavaScript is
        /// enabled before loading, and the constructor's finish action goes to the web view client.
        /// </summary>
        public void UpdateContent(ArticleModel model) {
            _webView.Settings.JavaScriptEnabled = true;
            string formattedText = string.Format(Constants.HtmlTemplate, model.PageContent);
            _webView.LoadDataWithBaseURL(_config.WebsiteUrl, formattedText, Constants.MimeTypeCharSet, null, null);
            _webView.SetWebViewClient(new DallaVikGridPageWebViewClient(Activity, _config, _finishLoadAction));
        }
    }
}
