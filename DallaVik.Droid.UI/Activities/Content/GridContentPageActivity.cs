/*
 * Shows a grid content page, opened either from inside the app with a node id extra or from an
 * internal deep link. OnCreate lets the base class set up, then fetches the page in the background
 * and pushes it into the fragment on the UI thread. The fragment calls HideLoadingView back, which
 * swaps the loading container for the content container. A failed fetch shows an error alert, with
 * Finish handed to it.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using DallaVik.Business;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Helpers;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Content;
using Unity;

namespace DallaVik.Droid.UI.Activities.Content
{
    /// <summary>
    /// Registers the activity for VIEW intents, including browsable ones, whose scheme matches the
    /// internal deep-link scheme string resource.
    /// </summary>
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "@string/internal_deeplink_scheme")]
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class GridContentPageActivity : BaseTitleFragmentActivity
    {
        protected override int LayoutResId => Resource.Layout.nav_page;

        public readonly IAccountService _accountService;
        public readonly IGridContentService _gridPageService;
        private ContentPageFragment _frag;

        public GridContentPageActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
            _gridPageService = IoC.Container.Resolve<IGridContentService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The page id comes as an extra, or after the scheme of a dallavik:// link
            var nodeId = Intent.GetStringExtra(App.Enums.EIntentExtra.NodeId.ToString()) ?? Intent.DataString?.Substring(Constants.DallaVikScheme.Length);
            // _frag is assigned only in CreateFragment. The fetched page therefore reaches the
            // screen only if that method has run before this callback.
            Task.Run(async () =>
            {
                try
                {
                    var page = await _gridPageService.GetGridPageAsync(nodeId);
                    // UpdateContent touches views, so it is posted to the UI thread rather than
                    // called from the pool thread.
                    RunOnUiThread(() => _frag.UpdateContent(page));
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => ShowUnexpectedErrorAlert(ex, Finish));
                }
            });
        }

        protected override Fragment CreateFragment()
        {
            _frag = new ContentPageFragment(HideLoadingView);
            return _frag;
        }

        // The fragment invokes this. It relies on the nav_page layout chosen by LayoutResId
        // containing both containers.
        private void HideLoadingView()
        {
            var loadingContainerView = FindViewById<RelativeLayout>(Resource.Id.loadingContainer);
            var contentContainerView = FindViewById<NestedScrollView>(Resource.Id.contentContainer);

            loadingContainerView.Visibility = ViewStates.Gone;
            contentContainerView.Visibility = ViewStates.Visible;
        }
	}
}
