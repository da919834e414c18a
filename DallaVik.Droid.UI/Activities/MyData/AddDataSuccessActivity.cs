/*
 * Shows a brief confirmation after data is saved, then leaves on its own. OnCreate reads flags
 * from the intent to choose between a QoL entry, an Hlq entry, an appointment, or a measurement
 * group loaded by id. SetupUI fills in the title, a tinted abbreviation badge and the subtitle to
 * match. After a fixed delay it opens the dashboard with its overlay closed, unless the entry was
 * an edit, and then finishes.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Graphics.Drawable;
using Android.Widget;
using DallaVik.Business;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Dashboard;
using Unity;

namespace DallaVik.Droid.UI.Activities.MyData
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddDataSuccessActivity : BaseAuthenticatedActivity
    {
        private readonly IMeasurementService _measurementService;
        private MeasurementGroupModel _measurementGroup;
        private bool _isQol;
        private bool _isHlq;
        private bool _isEditing;
        private bool _isAppointment;

        public AddDataSuccessActivity()
        {
            _measurementService = IoC.Container.Resolve<IMeasurementService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The content view and all fields are set ahead of base.OnCreate. Keep that order so
            // they are ready before the base class runs.
            SetContentView(Resource.Layout.measurement_add_success);
            _isQol = Intent.GetBooleanExtra(EIntentExtra.IsQol.ToString(), false);
            _isHlq = Intent.GetBooleanExtra(EIntentExtra.IsHlq.ToString(), false);
            _isAppointment = Intent.GetBooleanExtra(EIntentExtra.IsAppointment.ToString(), false);
            // A measurement group is loaded whenever neither QoL nor Hlq is set, and that includes
            // the appointment case. If no id extra is given, the lookup uses 0.
            if (!_isQol && !_isHlq)
            {
                var measurementGroupId = Intent.GetIntExtra(EIntentExtra.MeasurementGroupId.ToString(), 0);
                _measurementGroup = _measurementService.GetMeasurementGroupById(measurementGroupId);
            }
            _isEditing = Intent.GetBooleanExtra(EIntentExtra.MeasurementIsEditing.ToString(), false);
            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            // Flags are tested in this order: QoL, Hlq, appointment, then measurement group. If
            // several are set, the first one wins.
            if (_isQol)
            {
                FindViewById<TextView>(Resource.Id.measurement_add_success_title_txt).Text = Dictionary.Get("MyDataQoLChartTitle");
                var abbreviationText = FindViewById<TextView>(Resource.Id.measurement_add_success_abbreviation_txt);
                abbreviationText.Text = Dictionary.Get("MyDataQoLChartAbbreviation");

                // Android's Color.ParseColor accepts strings such as #RRGGBB or #AARRGGBB and
                // throws on an unknown format. The badge background is tinted with the parsed
                // colour, and the text uses a darker variant produced by DarkenColor with 0.6.
                var color = Color.ParseColor(Dictionary.Get("MyDataQoLChartColour"));
                DrawableCompat.SetTint(abbreviationText.Background, (int)color);
                var darkColor = ColorHelper.DarkenColor(color, 0.6f);
                abbreviationText.SetTextColor(darkColor);

                FindViewById<TextView>(Resource.Id.measurement_add_success_subtitle_txt).Text = Dictionary.Get("AppDataSaved");
            }
            else if (_isHlq)
            {
                FindViewById<TextView>(Resource.Id.measurement_add_success_title_txt).Text = Dictionary.Get("MyDataHlqChartTitle");
                var abbreviationText = FindViewById<TextView>(Resource.Id.measurement_add_success_abbreviation_txt);
                abbreviationText.Text = Dictionary.Get("MyDataHlqChartAbbreviation");

                var color = Color.ParseColor(Dictionary.Get("MyDataHlqChartColour"));
                DrawableCompat.SetTint(abbreviationText.Background, (int)color);
                var darkColor = ColorHelper.DarkenColor(color, 0.6f);
                abbreviationText.SetTextColor(darkColor);

                FindViewById<TextView>(Resource.Id.measurement_add_success_subtitle_txt).Text = Dictionary.Get("AppDataSaved");
            }
            else if(_isAppointment)
            {
                FindViewById<TextView>(Resource.Id.measurement_add_success_title_txt).Text = Dictionary.Get("CreateAppointmentTitle");
                // Appointments have no badge, so the abbreviation view is removed from the layout.
                FindViewById<TextView>(Resource.Id.measurement_add_success_abbreviation_txt).Visibility = Android.Views.ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.measurement_add_success_subtitle_txt).Text = Dictionary.Get("AppDataSaved");
            }
            else
            {
                // _measurementGroup has to be non-null here. It comes from the lookup by id in
                // OnCreate.
                FindViewById<TextView>(Resource.Id.measurement_add_success_title_txt).Text = _measurementGroup.DisplayName;
                var abbreviationText = FindViewById<TextView>(Resource.Id.measurement_add_success_abbreviation_txt);
                abbreviationText.Text = _measurementGroup.Abbreviation;

                // The same tint and darken steps as the QoL and Hlq branches, but the colour
                // string comes from the measurement group record.
                var color = Color.ParseColor(_measurementGroup.Colour);
                DrawableCompat.SetTint(abbreviationText.Background, (int)color);
                var darkColor = ColorHelper.DarkenColor(color, 0.6f);
                abbreviationText.SetTextColor(darkColor);

                FindViewById<TextView>(Resource.Id.measurement_add_success_subtitle_txt).Text = Dictionary.Get("AppDataSaved");
            }

            // The delay runs on a thread-pool thread. The confirmation stays visible for
            // Constants.SuccessScreenTimeout without blocking the UI thread.
            Task.Run(() =>
            {
                System.Threading.Thread.Sleep(Constants.SuccessScreenTimeout);
                // When editing, no dashboard is started. Finishing simply returns to the screen
                // below in the back stack.
                if (!_isEditing)
                {
                    var intent = new Intent(this, typeof(DashboardActivity));
                    intent.PutExtra(EIntentExtra.DashboardCloseOverlay.ToString(), true);
                    StartActivity(intent);
                }
                Finish();
            });
        }
    }
}
