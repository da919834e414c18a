/*
 * Profile setup step for choosing interests. It shows an InterestsFragment backed by the interests
 * service. When the fragment completes, the user is synced in the current culture and only then
 * does setup move to the next step.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Fragments.Settings;
using Unity;

namespace DallaVik.Droid.UI.Activities.ProfileSetup
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SetupInterestsActivity : BaseProfileSetupActivity
    {
        private readonly IInterestsService _interestsService;
        private readonly IUserService _userService;

        protected override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.Interests;

        protected override string TitleDictionaryKey => "MyProfileInterests";

        public SetupInterestsActivity()
        {
            _interestsService = IoC.Container.Resolve<IInterestsService>();
            _userService = IoC.Container.Resolve<IUserService>();
        }

        protected override Android.Support.V4.App.Fragment CreateFragment()
        {
            // OnComplete is the fragment's completion callback, and the button reads as a continue
            // action.
            return new InterestsFragment(_interestsService, OnComplete, Dictionary.Get("ProfileSetupContinueButtonText"));
        }

        private void OnComplete()
        {
            // The sync runs on a thread-pool task so the UI thread is not blocked. GoToNextStep
            // runs only after the awaited sync finishes and posts back to the UI thread itself.
            Task.Run(async () =>
            {
                await _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
                GoToNextStep();
            });
        }
    }
}
