/*
 * Shows the user's interests under a titled settings header and reports successful updates. When
 * the screen opens, a background user sync runs and then refreshes the fragment. When the fragment
 * reports completion, a success banner is shown and another sync is started.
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
    public class SettingInterestsActivity : BaseSettingsWithTitleFragmentActivity
    {
        readonly IInterestsService _interestsService;
        readonly IUserService _userService;
        /// <summary>
        /// Set in CreateFragment. The sync started in OnCreate calls Refresh on it once SyncAsync
        /// finishes.
        /// </summary>
        InterestsFragment _frag;

        public SettingInterestsActivity()
        {
            _interestsService = IoC.Container.Resolve<IInterestsService>();
            _userService = IoC.Container.Resolve<IUserService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var title = Dictionary.Get("MyProfileInterests");
            SetUpTitleWithEmail(title, Resource.Drawable.BlueCheckedBoxIcon);

            // Back finishes with the base animation; close returns to the dashboard.
            BindNavBack(FinishActivityWithAnimation);
            BindNavClose(GoBackToDashboard);

            // fire and forget to refresh the list when we open
            Task.Run(async () =>
            {
                await _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
                _frag.Refresh();
            });
        }

        protected override Fragment CreateFragment()
        {
            _frag = new InterestsFragment(
                _interestsService,
                OnComplete,
                Dictionary.Get("MyProfileUpdateButtonText"));

            return _frag;
        }


        /// <summary>
        /// Callback the fragment invokes after an update. The sync started here is not awaited, so
        /// the banner does not wait for it.
        /// </summary>
        private void OnComplete()
        {
            ShowBannerSuccess(Dictionary.Get("MyProfileDetailsUpdatedMsg"), Constants.ErrorBannerTimeout);
            _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
        }
    }
}
