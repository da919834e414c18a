/*
 * Hosts the security settings fragment with an orange shield header, using a white-status-bar
 * theme rather than the theme of the other settings screens here. The account service is resolved
 * once in the constructor and passed to the fragment. Back finishes with animation and close
 * returns to the dashboard.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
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
        Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
        ConfigurationChanges = ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SettingSecurityActivity : BaseSettingsWithTitleFragmentActivity
    {
        readonly IAccountService _accountService;

        public SettingSecurityActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var title = Dictionary.Get("MyProfileSecurity");

            SetUpTitleWithEmail(title, Resource.Drawable.OrangeShield);

            BindNavBack(FinishActivityWithAnimation);
            BindNavClose(GoBackToDashboard);
        }

        /// <summary>
        /// The fragment receives only the account service.
        /// </summary>
        protected override Fragment CreateFragment()
        {
            return new SettingsSecurityFragment(_accountService);
        }
    }
}
