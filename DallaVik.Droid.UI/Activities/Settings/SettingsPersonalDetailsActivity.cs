/*
 * Hosts the personal details fragment with a pink person icon and handles saves. The fragment
 * receives the user and features services, the OnSave callback and the update button text. After a
 * save, a success banner is shown on the UI thread and a user sync runs in the background without
 * being awaited.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Helpers;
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
    public class SettingsPersonalDetailsActivity : BaseSettingsWithTitleFragmentActivity
    {
        readonly IUserService _userService;
        readonly IFeaturesService _featuresService;

        public SettingsPersonalDetailsActivity()
        {
            _userService = IoC.Container.Resolve<IUserService>();
            _featuresService = IoC.Container.Resolve<IFeaturesService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var title = Dictionary.Get("MyProfilePersonalDetails");
            SetUpTitleWithEmail(title, Resource.Drawable.PinkPerson);

            BindNavBack(FinishActivityWithAnimation);
            BindNavClose(GoBackToDashboard);
        }

        /// <summary>
        /// Builds a new fragment on each call, using the services resolved in the constructor.
        /// </summary>
        protected override Fragment CreateFragment()
        {
            return new PersonalDetailsFragment(_userService, _featuresService, OnSave, Dictionary.Get("MyProfileUpdateButtonText"));
        }

        /// <summary>
        /// Callback handed to the fragment for saves. The banner is posted through RunOnUiThread,
        /// so it is shown on the UI thread whichever thread calls OnSave.
        /// </summary>
        private void OnSave()
        {
            RunOnUiThread(() =>
            {
                ShowBannerSuccess(Dictionary.Get("MyProfileDetailsUpdatedMsg"), Constants.ErrorBannerTimeout);
            });

            // fire and forget since we don't care if it fails
            Task.Run(async () =>
            {
                await _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
            });
        }
    }
}
