/*
 * Runs the "your details" step of profile setup with a PersonalDetailsFragment. When the fragment
 * saves, the user is synced in the background with the current culture, and only after that does
 * the activity move to the next step.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Fragments.Settings;
using Unity;

namespace DallaVik.Droid.UI.Activities.ProfileSetup
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SetupYourDetailsActivity : BaseProfileSetupActivity
    {
        private readonly IUserService _userService;
        private readonly IFeaturesService _featuresService;

        protected override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.YourDetails;

        protected override string TitleDictionaryKey => "ProfileSetupStep1SubTitle";

        public SetupYourDetailsActivity()
        {
            // Both services are resolved at construction, before CreateFragment passes them to the
            // fragment.
            _userService = IoC.Container.Resolve<IUserService>();
            _featuresService = IoC.Container.Resolve<IFeaturesService>();
        }

        protected override Android.Support.V4.App.Fragment CreateFragment()
        {
            // The name fields are hidden, and the continue button starts disabled.
            return new PersonalDetailsFragment(_userService, _featuresService, OnSave, Dictionary.Get("ProfileSetupContinueButtonText"),
                hideNameFields: true, loadWithDisabledButton: true);
        }

        /// <summary>
        /// GoToNextStep runs only after SyncAsync completes without throwing. If the sync fails,
        /// the exception stays inside the task and the step does not advance.
        /// </summary>
        private void OnSave()
        {
            Task.Run(async () =>
            {
                await _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
                GoToNextStep();
            });
        }
    }
}
