/*
 * Shows the quotes list. The single override builds a quote fragment with an IQuoteService
 * resolved from the container, and the base title activity supplies everything else.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using DallaVik.Business;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Quote;
using Unity;

namespace DallaVik.Droid.UI.Activities.Quote
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AllQuotesActivity : BaseTitleFragmentActivity
    {
        protected override Fragment CreateFragment()
        {
            return new QuoteFragment(IoC.Container.Resolve<IQuoteService>());
        }
    }
}
