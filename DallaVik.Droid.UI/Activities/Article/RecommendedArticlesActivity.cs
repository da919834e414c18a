/*
 * Hosts the recommended-articles fragment in the titled fragment base, handing it the articles
 * service from the container, and asks it to reload from the server on every resume.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Articles;
using Unity;

namespace DallaVik.Droid.UI.Activities.Article
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class RecommendedArticlesActivity : BaseTitleFragmentActivity
    {
        private readonly IArticlesService _articlesService;
        private AllRecommendedArticlesFragment _frag;
        public RecommendedArticlesActivity()
        {
            _articlesService = IoC.Container.Resolve<IArticlesService>();
        }

        protected override Android.Support.V4.App.Fragment CreateFragment()
        {
            // The fragment is kept in a field so OnResume can reach it; CreateFragment must
            // therefore have run before the first OnResume.
            _frag = new AllRecommendedArticlesFragment(_articlesService);
            return _frag;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, so returning from another screen also refreshes the list.
            _frag.RefreshWithServerData();
        }
    }
}
