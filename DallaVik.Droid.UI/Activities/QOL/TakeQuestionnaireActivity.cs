/*
 * Base class for the questionnaire screens. It resolves the questionnaire service, loads an
 * existing answer set when the launching intent names one, and binds the close button. Subclasses
 * build their fragment from QuestionnaireService and CurrentAnswers and keep it in
 * QuestionnaireFragment.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Qol;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Fragments.Qol;
using Unity;

namespace DallaVik.Droid.UI.Activities.QOL
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ConfigurationChanges = ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public abstract class TakeQuestionnaireActivity : BaseTitleFragmentActivity
    {
        protected readonly IQuestionnaireService QuestionnaireService;
        protected QolAnswerSetModel CurrentAnswers;
        protected QuestionnaireFragment QuestionnaireFragment;

        /// <summary>
        /// True only when an answer set id came in with the intent and was loaded.
        /// </summary>
        bool IsReadOnly => CurrentAnswers != null;

        protected TakeQuestionnaireActivity()
        {
            QuestionnaireService = IoC.Container.Resolve<IQuestionnaireService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // -1 is the default when the extra is absent. Any other id loads that answer set into
            // CurrentAnswers before base.OnCreate runs.
            var answerSetId = Intent.GetIntExtra(EIntentExtra.QolAnswerSetId.ToString(), -1);
            if (answerSetId != -1)
            {
                CurrentAnswers = QuestionnaireService.GetByAnswerSetId(answerSetId);
            }

            base.OnCreate(savedInstanceState);

            BindNavClose(NavCloseHandler);
        }

        /// <summary>
        /// Closing a new entry opens the dashboard with DashboardCloseOverlay set. Closing a
        /// read-only view only finishes this activity.
        /// </summary>
        public void NavCloseHandler()
        {
            if(!IsReadOnly)
            {
                var intent = new Intent(this, typeof(DashboardActivity));
                intent.PutExtra(EIntentExtra.DashboardCloseOverlay.ToString(), true);
                StartActivity(intent);
            }

            Finish();
        }
    }
}
