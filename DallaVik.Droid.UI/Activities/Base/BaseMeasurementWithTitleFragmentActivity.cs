/*
 * Base for screens that show one measurement in a fragment under a title. OnCreate reads the group
 * and measurement ids from the intent and loads the group and measurement before the base OnCreate
 * builds the fragment. QoL and HLQ measurements come from the questionnaire service as group data;
 * any other measurement is looked up by group id in the measurement service. The group's colour
 * sets PrimaryColor and a darker shade, and SetUpMeasurementTitle uses both for the abbreviation
 * badge.
 */
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Graphics.Drawable;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using Unity;

namespace DallaVik.Droid.UI.Activities.Base
{
    public abstract class BaseMeasurementWithTitleFragmentActivity : BaseTitleFragmentActivity
    {
        protected readonly IMeasurementService MeasurementService;
        protected readonly IQuestionnaireService QuestionnaireService;

        protected int MeasurementGroupId;
        protected int MeasurementId;
        protected MeasurementGroupModel MeasurementGroup;
        protected MeasurementModel Measurement;
        protected Color PrimaryColor;
        protected Color PrimaryColorDark;

        protected override int LayoutResId => Resource.Layout.activity_my_data_fragment_with_title;

        protected BaseMeasurementWithTitleFragmentActivity()
        {
            MeasurementService = IoC.Container.Resolve<IMeasurementService>();
            QuestionnaireService = IoC.Container.Resolve<IQuestionnaireService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Read before the base creates the fragment, which uses these values
            MeasurementGroupId = Intent.GetIntExtra(EIntentExtra.MeasurementGroupId.ToString(), 0);
            // The group id defaults to 0 and the measurement id to -1 when the extra is missing.
            MeasurementId = Intent.GetIntExtra(EIntentExtra.MeasurementId.ToString(), -1);

            // On the questionnaire path the group id from the intent is not used.
            if (MeasurementId == Constants.QolMeasurementId || MeasurementId == Constants.HlqMeasurementId)
            {
                var questionnaireGroup = MeasurementId == Constants.QolMeasurementId
                    ? QuestionnaireService.GetQolAsMeasurementGroupData()
                    : QuestionnaireService.GetHlqAsMeasurementGroupData();
                MeasurementGroup = questionnaireGroup.MeasurementGroup;
                Measurement = questionnaireGroup.Measurement;
            }
            else
            {
                MeasurementGroup = MeasurementService.GetMeasurementGroupById(MeasurementGroupId);
                // A missing group, or no measurement with a matching id, leaves Measurement null.
                Measurement = MeasurementGroup?.Measurements?.FirstOrDefault(a => a.Id == MeasurementId);
            }

            // A group is required here: with none, reading Colour throws before the screen is
            // shown.
            PrimaryColor = Color.ParseColor(MeasurementGroup.Colour);
            PrimaryColorDark = ColorHelper.DarkenColor((int)PrimaryColor, 0.6f);

            base.OnCreate(savedInstanceState);
        }

        protected void SetUpMeasurementTitle(MeasurementGroupModel measurementGroup)
        {
            SetUpTitle(measurementGroup.DisplayName);

            var abbreviation = FindViewById<TextView>(Resource.Id.tv_my_data_abbreviation);
            // Layouts without the abbreviation view get only the title.
            if (abbreviation != null)
            {
                abbreviation.Text = measurementGroup.Abbreviation;
                // The badge background takes the group colour, and its text takes the darker
                // shade.
                DrawableCompat.SetTint(abbreviation.Background, (int)PrimaryColor);
                abbreviation.SetTextColor(PrimaryColorDark);
                abbreviation.Visibility = ViewStates.Visible;
            }
        }
    }
}
