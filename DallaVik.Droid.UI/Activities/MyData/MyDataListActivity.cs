/*
 * List screen for the entries of one measurement. CreateFragment loads the entries and builds the
 * list fragment with them, and each resume reloads them and passes them to the fragment. Two
 * questionnaire measurement ids read from QuestionnaireService, and every other id reads from
 * MeasurementService by Measurement.Id.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Constants;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.MyData;
using Android.Support.V4.App;

namespace DallaVik.Droid.UI.Activities.MyData
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MyDataListActivity : BaseMeasurementWithTitleFragmentActivity
    {
        private MyDataListViewFragment _fragment;
        private List<MeasurementDataModel> _data;

        protected override Fragment CreateFragment()
        {
            UpdateData();
            _fragment = new MyDataListViewFragment(MeasurementService, _data, MeasurementGroupId, MeasurementId);
            return _fragment;
        }

        protected override void OnResume()
        {
            // Reloading here shows entries added or changed on other screens. _fragment must
            // already exist, so CreateFragment has to run before the first resume.
            UpdateData();
            _fragment.UpdateData(_data);
            base.OnResume();
        }

        /// <summary>
        /// Every branch sorts by Date ascending. For example, entries dated the 5th, 1st and 3rd
        /// come out as 1st, 3rd, 5th.
        /// </summary>
        public void UpdateData()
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
        }
    }
}
