/*
 * Screen that hosts the favourites list. Four content services come from the IoC container in the
 * constructor and are passed to the fragment it creates. The fragment is refreshed from the server
 * on every resume.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Content;
using Android.Support.V4.App;
using DallaVik.Droid.UI.Fragments.Favourites;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.DependencyResolution;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using Unity;

namespace DallaVik.Droid.UI.Activities.Favourites
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class FavouritesActivity : BaseTitleFragmentActivity
    {
        private readonly IArticlesService _articlesService;
        private readonly IMindfulnessModuleService _mindfulnessModuleService;
        private readonly IQuoteService _quoteService;
        private readonly IFavouritesService _favouritesService;
        private FavouritesFragment _frag;

        public FavouritesActivity()
        {
            _articlesService = IoC.Container.Resolve<IArticlesService>();
            _mindfulnessModuleService = IoC.Container.Resolve<IMindfulnessModuleService>();
            _quoteService = IoC.Container.Resolve<IQuoteService>();
            _favouritesService = IoC.Container.Resolve<IFavouritesService>();
        }

        protected override Fragment CreateFragment()
        {
            // The reference is kept because OnResume calls the fragment, so CreateFragment must
            // have run before the first resume.
            _frag = new FavouritesFragment(_articlesService, _mindfulnessModuleService, _quoteService, _favouritesService);
            return _frag;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Refreshing on every resume shows favourites that were changed on other screens when
            // the user comes back.
            _frag.RefreshWithServerData();
        }
    }
}
