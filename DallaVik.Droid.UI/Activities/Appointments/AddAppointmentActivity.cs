/*
 * Hosts the appointment screen. The parent activity calls CreateFragment, which reads the
 * appointment id from the launching intent and hands it, together with an appointments service
 * resolved from the container, to the fragment that does the work.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Views;
using DallaVik.Business;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Appointments;
using Unity;

namespace DallaVik.Droid.UI.Activities.Appointments
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class AddAppointmentActivity : BaseTitleFragmentActivity
    {
        private readonly IAppointmentsService _appointmentsService;
        private int _appointmentId;

        public AddAppointmentActivity()
        {
            _appointmentsService = IoC.Container.Resolve<IAppointmentsService>();
        }

        protected override Fragment CreateFragment()
        {
            // A missing extra yields 0. The fragment receives that value unchanged, so how an id
            // of 0 is treated is decided there.
            _appointmentId = Intent.GetIntExtra(EIntentExtra.AppointmentId.ToString(), 0);
            return new AddAppointmentFragment(_appointmentsService, _appointmentId);
        }
    }
}
