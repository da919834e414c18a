/*
 * Base for the profile setup steps. Each subclass names its step and a title key. This class shows
 * the title and a current/total step counter, can show a skip button, and opens the next step's
 * activity.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Interfaces;
using Unity;

namespace DallaVik.Droid.UI.Activities.ProfileSetup
{
    public abstract class BaseProfileSetupActivity : BaseTitleFragmentActivity
    {
        protected readonly IProfileSetupStepsHelper ProfileSetupStepsHelper;

        protected override int LayoutResId => Resource.Layout.activity_setup_fragment_with_title;

        protected abstract EProfileSetupStep ProfileSetupStep { get; }

        protected abstract string TitleDictionaryKey { get; }

        protected BaseProfileSetupActivity()
        {
            // The steps helper gives the step order, the counter values and the next step's
            // intent.
            ProfileSetupStepsHelper = IoC.Container.Resolve<IProfileSetupStepsHelper>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpTitle(Dictionary.Get(TitleDictionaryKey));

            // Step n of the steps the server's features enable
            var stepNumber = FindViewById<TextView>(Resource.Id.tv_setup_step);
            // One is added to the index, so index 2 of 5 steps shows 3/5.
            stepNumber.Text = string.Format("{0}/{1}",
                ProfileSetupStepsHelper.GetCurrentStepIndex(ProfileSetupStep) + 1, ProfileSetupStepsHelper.GetStepsCount());
            stepNumber.Visibility = ViewStates.Visible;
        }

        protected void ShowSkipButton()
        {
            var skip = FindViewById<Button>(Resource.Id.btn_skip);
            // The skip button uses the same text key on every step that shows it.
            skip.Text = Dictionary.Get("DontLinkAccountText");
            skip.Visibility = ViewStates.Visible;
            skip.Click += RunIfNotBusy(GoToNextStep);
        }

        protected void GoToNextStep()
        {
            // Runs on the UI thread because callers such as SetupInterestsActivity call it from a
            // background task.
            RunOnUiThread(() =>
            {
                StartActivity(ProfileSetupStepsHelper.GetNextStepIntent(this, ProfileSetupStep));
                // Finish removes this step from the back stack.
                Finish();
            });
        }
    }
}
