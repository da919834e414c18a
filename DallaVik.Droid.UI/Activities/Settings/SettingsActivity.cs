/*
 * Top-level settings screen that only supplies its fragment, built from the features and user
 * services resolved in the constructor. It overrides no lifecycle method and binds no navigation
 * handlers itself.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Settings;
using Android.Support.V4.App;
using Unity;

namespace DallaVik.Droid.UI.Activities.Settings
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ConfigurationChanges = ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : BaseSettingsWithTitleFragmentActivity
    {
        readonly IFeaturesService _featuresService;
        readonly IUserService _userService;

        public SettingsActivity()
        {
            _featuresService = IoC.Container.Resolve<IFeaturesService>();
            _userService = IoC.Container.Resolve<IUserService>();
        }

        /// <summary>
        /// Each call builds a new fragment with the two services.
        /// </summary>
        protected override Fragment CreateFragment()
        {
            return new SettingsFragment(_featuresService, _userService); 
        }
    }
}
