/*
 * Chart review screen for one measurement. The header back icon finishes the activity with the
 * reverse slide, and the edit icon opens MyDataListActivity for the same measurement and group.
 * Each resume reloads the date-ordered entries, choosing the data source the same way as the list
 * screen, passes them to the fragment's chart and closes the screen when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Content.PM;
using Android.Views;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Constants;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.MyData;
using DallaVik.Droid.App.Enums;
using Android.App;
using Android.Support.V4.App;

namespace DallaVik.Droid.UI.Activities.MyData
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MyDataReviewActivity : BaseMeasurementWithTitleFragmentActivity
    {
        private MyDataReviewFragment _fragment;
        private List<MeasurementDataModel> _data;

        void StartEdit()
        {
            var intent = new Intent(this, typeof(MyDataListActivity));
            // Both ids travel as extras keyed by the enum names.
            intent.PutExtra(EIntentExtra.MeasurementId.ToString(), MeasurementId);
            intent.PutExtra(EIntentExtra.MeasurementGroupId.ToString(), MeasurementGroupId);
            this.StartActivity(intent);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Bound after base.OnCreate, so the header icons can be found by SetUpNav.
            BindNavBack(FinishActivityWithAnimation);
            BindNavEdit(StartEdit);
        }

        protected override Fragment CreateFragment()
        {
            _fragment = new MyDataReviewFragment(Measurement, MeasurementGroup, PrimaryColor, PrimaryColorDark);
            return _fragment;
        }

        protected override void OnResume()
        {
            if (MeasurementId == Constants.QolMeasurementId)
            {
                _data = QuestionnaireService.GetQolMeasurementData().OrderBy(a => a.Date).ToList<MeasurementDataModel>();
            }
            else if (MeasurementId == Constants.HlqMeasurementId)
            {
                _data = QuestionnaireService.GetHlqMeasurementData().OrderBy(a => a.Date).ToList<MeasurementDataModel>();
            }
            else
            {
                _data = MeasurementService.GetMeasurementDataByMeasurementId(Measurement.Id)
                                 .OrderBy(a => a.Date)
                                 .ToList<MeasurementDataModel>();
            }

            // Finish only asks for the activity to close. The method does not return here, so the
            // chart update and base.OnResume below still run, with the empty list.
            if (!_data.Any())
            {
                Finish();
            }

            _fragment.UpdateChart(_data);
            base.OnResume();
        }

        /// <summary>
        /// Clears the fragment's selected measurement when nothing on the chart is selected.
        /// </summary>
        void OnChartNothingSelected(object sender, EventArgs e)
        {
            _fragment.ClearSelectedMeasurement();
        }
    }
}
