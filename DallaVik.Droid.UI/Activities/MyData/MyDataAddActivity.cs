/*
 * Hosts the form for adding or editing one measurement. OnCreate turns the optional date extra
 * into a local date at noon, then lets the measurement base class set up before the close button,
 * title and fragment container are bound. CreateFragment passes the date, the edit flag and
 * base-class data to the form fragment. Closing returns to the dashboard unless editing, and back
 * just finishes.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using DallaVik.Business;
using DallaVik.Business.Constants;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Fragments.MyData;

namespace DallaVik.Droid.UI.Activities.MyData
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class MyDataAddActivity : BaseMeasurementWithTitleFragmentActivity
    {
        private DateTime _selectedDate = DateTime.Now;
        private bool _isEditing;
        private FrameLayout _fragContainer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // A value of 0 means no date was passed, and today is used instead.
            var ticks = Intent.GetLongExtra(EIntentExtra.MeasurementDate.ToString(), 0);
            _isEditing = Intent.GetBooleanExtra(EIntentExtra.MeasurementIsEditing.ToString(), false);
            if (ticks == 0)
            {
                // The time is fixed at 12:00 so that only the calendar day matters. For example,
                // ticks for 3 March 23:59 become 3 March 12:00, local time.
                _selectedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0, DateTimeKind.Local);
            }
            else
            {
                // new DateTime(ticks) gives Unspecified kind. Only its year, month and day are
                // kept, and they are rebuilt as Local.
                var date = new DateTime(ticks);
                _selectedDate = new DateTime(date.Year, date.Month, date.Day, 12, 0, 0, DateTimeKind.Local);
            }

            // _selectedDate and _isEditing are set before base.OnCreate, so they are ready for
            // anything the base class runs, CreateFragment included.
            base.OnCreate(savedInstanceState);
            BindNavClose(NavCloseHandler);
            SetUpMeasurementTitle(MeasurementGroup);

            // _fragmentContainerResId comes from the base class. It is looked up after
            // base.OnCreate, once the layout exists.
            _fragContainer = FindViewById<FrameLayout>(_fragmentContainerResId);
        }

        public void NavCloseHandler()
        {
            if (!_isEditing)
            {
                var intent = new Intent(this, typeof(DashboardActivity));
                intent.PutExtra(EIntentExtra.DashboardCloseOverlay.ToString(), true);
                StartActivity(intent);
            }
            Finish();
        }

        protected override Fragment CreateFragment()
        {
            return new MyDataAddFragment(MeasurementService, MeasurementGroup, MeasurementId, _selectedDate, _isEditing, PrimaryColor);
        }

        /// <summary>
        /// Unlike the close button, back never opens the dashboard, even when not editing.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
