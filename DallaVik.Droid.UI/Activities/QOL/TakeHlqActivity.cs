/*
 * Shows the HLQ questionnaire under its own title, building the fragment from the questionnaire id
 * the service reports. When the user completes it, the success screen opens flagged as an HLQ
 * entry and this activity finishes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using DallaVik.Business.Models.Qol;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVik.Droid.UI.Fragments.Qol;

namespace DallaVik.Droid.UI.Activities.QOL
{
    [Activity(
       Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
       ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation,
       ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TakeHlqActivity : TakeQuestionnaireActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpTitle(Dictionary.Get("HlqTitle"));
        }

        /// <summary>
        /// With no HLQ id, the activity is finished and the QuestionnaireFragment field is returned
        /// as it stands, because no new fragment is built on that path.
        /// </summary>
        protected override Fragment CreateFragment()
        {
            var hlqId = QuestionnaireService.GetHlqQuestionnaireId();

            if(!hlqId.HasValue)
            {
                Finish();
            }
            else
            {
                var questionnaire = QuestionnaireService.GetQuestionnaire(hlqId.Value);
                // The instruction is passed as a key string. StartNextActivity is the completion
                // callback that the fragment calls.
                QuestionnaireFragment = new QuestionnaireFragment(
                            QuestionnaireService,
                            questionnaire,
                            CurrentAnswers,
                             Dictionary.Get("MeasurementInputSaveButtonText"),
                             "ProfileSetupProgressBarQolInstruction",
                             StartNextActivity);
            }

            return QuestionnaireFragment;
        }

        /// <summary>
        /// Opens AddDataSuccessActivity with IsHlq set to true, then finishes so that Back does not
        /// return to the questionnaire.
        /// </summary>
        protected void StartNextActivity()
        {
            var intent = new Intent(this, typeof(AddDataSuccessActivity));
            intent.PutExtra(EIntentExtra.IsHlq.ToString(), true);
            StartActivity(intent);
            Finish();
        }
    }
}
