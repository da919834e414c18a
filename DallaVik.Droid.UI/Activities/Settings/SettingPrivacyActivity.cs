/*
 * Hosts the privacy settings fragment under a titled header with a padlock icon. The constructor
 * resolves the account and user services from the container. CreateFragment passes them, along
 * with the localized Dictionary, to the fragment. Back finishes with animation and close returns
 * to the dashboard.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Settings;
using Unity;

namespace DallaVik.Droid.UI.Activities.Settings
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ConfigurationChanges = ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SettingPrivacyActivity : BaseSettingsWithTitleFragmentActivity
    {
        readonly IAccountService _accountService;
        readonly IUserService _userService;

        public SettingPrivacyActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
            _userService = IoC.Container.Resolve<IUserService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var title = Dictionary.Get("MyProfilePrivacyTabText");
            SetUpTitleWithEmail(title, Resource.Drawable.PurplePadlock);

            BindNavBack(FinishActivityWithAnimation);
            BindNavClose(GoBackToDashboard);
        }

        /// <summary>
        /// Builds a new fragment on each call, using services resolved once per activity instance.
        /// </summary>
        protected override Fragment CreateFragment()
        {
            return new SettingsPrivacyFragment(_accountService, Dictionary, _userService);
        }
    }
}
