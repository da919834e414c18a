/*
 * Profile setup step for the HLQ questionnaire. It looks up the HLQ questionnaire through the
 * questionnaire service and shows it in a QuestionnaireFragment. The fragment is given
 * GoToNextStep, which opens the next setup step.
 */
using Android.App;
using Android.Content.PM;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Fragments.Qol;
using Unity;

namespace DallaVik.Droid.UI.Activities.ProfileSetup
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SetupHlqActivity : BaseProfileSetupActivity
    {
        protected readonly IQuestionnaireService QuestionnaireService;

        protected override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.Hlq;

        protected override string TitleDictionaryKey => "HlqTitle";

        public SetupHlqActivity()
        {
            QuestionnaireService = IoC.Container.Resolve<IQuestionnaireService>();
        }

        protected override Android.Support.V4.App.Fragment CreateFragment()
        {
            // Value on the nullable id throws when the service returns no HLQ questionnaire id.
            var questionnaire = QuestionnaireService.GetQuestionnaire(QuestionnaireService.GetHlqQuestionnaireId().Value);

            // The last argument is the completion callback, so finishing the questionnaire moves
            // setup on.
            return new QuestionnaireFragment(
                QuestionnaireService,
                questionnaire,
                null,
                Dictionary.Get("ProfileSetupContinueButtonText"),
                "ProfileSetupProgressBarQolInstruction",
                GoToNextStep);
        }
    }
}
