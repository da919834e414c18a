/*
 * Builds a form for creating or editing an appointment. Two spinners pick the type and the
 * location, and a tappable text field opens a date dialog followed by a time dialog. The
 * constructor picks the mode: a non-zero id loads an existing appointment, which preselects both
 * spinners and sets the starting date. OnCreate must run before OnCreateView, because the date
 * format it reads is used to show the date field. On submit, the chosen display texts are mapped
 * back to their keys, the appointment is saved on a background task, and a success activity
 * replaces this one.
 */
namespace DallaVik.Droid.UI.Fragments.Appointments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Adapters;
    using App.Enums;
    using Base;
    using DallaVik.Business.Interfaces;
    using DallaVik.Business.Models.Appointments;
    using DallaVik.Business.Enum;
    using DallaVik.DataAccess;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using CustomViews;
    using Enums;
    using Models.InputModels;
    using Models.Forms;
    using Pickers;

    /// <summary>
    /// The fragment is its own date and time listener, so the picker fragments call back into
    /// OnDateSet and then OnTimeSet.
    /// </summary>
    public class AddAppointmentFragment : BaseFragment, DatePickerDialog.IOnDateSetListener, TimePickerDialog.IOnTimeSetListener
    {       
        private readonly IAppointmentsService _appointmentsService;

        /// <summary>
        /// _selectedDate is the value that gets saved; _pickedDate only holds the day chosen in the
        /// date dialog until the time dialog completes it.
        /// </summary>
        private DateTime _selectedDate;
        private DateTime _pickedDate;
        private string _dateFormat;

        /// <summary>
        /// Holds the key-to-display-text maps for types and locations; both spinner lists and the
        /// reverse lookup on submit come from it.
        /// </summary>
        private AppointmentDataModel _appointmentData;
        private AppointmentForm _appointmentsForm;

        /// <summary>
        /// Null when creating a new appointment; set only when the constructor loads one by id.
        /// </summary>
        private AppointmentModel _currentAppointment;

        //UI
        private Spinner _appointmentTypeSpinner;
        private Spinner _appointmentLocationSpinner;

        private TextView _dateField;

        /// <summary>
        /// An id of 0 means a new appointment dated now; any other id is looked up, and its stored
        /// date becomes the starting selection.
        /// </summary>
        public AddAppointmentFragment(IAppointmentsService appointmentsService, int appointmentId)
        {
            _appointmentsService = appointmentsService;

            _appointmentData = _appointmentsService.GetAppointmentDataModel();

            //Editing an appointment
            if (appointmentId != 0)
            {
                _currentAppointment = _appointmentsService.GetById(appointmentId);
                _selectedDate = _currentAppointment.AppointmentDate;
            }
            else
                _selectedDate = DateTime.Now;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _dateFormat = Resources.GetString(Resource.String.dateFormatDashboardAppointments);
        }

         /// <summary>
         /// Each Get...Input call wires one control and returns its input wrapper, and the form is
         /// built from them. The spinner handlers read _appointmentsForm, which is only assigned
         /// after this constructor call returns.
         /// </summary>
         public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentAddAppointment, container, false);                        

            _appointmentsForm = new AppointmentForm
            (
                dictionary: Dictionary,
                appointmentType: GetAppointmentTypeInput(view),
                appointmentLocation: GetAppointmentLocationInput(view),
                appointmentDate: GetDateInput(view),
                button: GetButton(view),
                removeOtherErrorsAction: () => { }
            );

            return view;
        }

        /// <summary>
        /// Labels the submit control and attaches the save handler; the form receives the inner
        /// Button, not the StateButton wrapper.
        /// </summary>
        private Button GetButton(View view)
        {         
            StateButton stateButton = view.FindViewById<StateButton>(Resource.Id.FragmentAddAppointmentnputSubmit);
            stateButton.SetText(Dictionary.Get("CreateAppointmentButtonText"));

             stateButton.Button.Click += (sender, e) =>
            {
                // Nothing is saved unless validation passes; everything after that runs on a
                // thread-pool task.
                if (_appointmentsForm.Validate(false))
                {
                    Task.Run(() =>
                    {
                        // Turns the spinner's display text back into its key by matching the
                        // value. If two entries share a text, the first one wins; if none matches,
                        // FirstOrDefault yields a default pair whose Key is 0.
                        var appointmentLocation = _appointmentData.AppointmentLocations.FirstOrDefault(a => a.Value == _appointmentsForm.AppointmentLocation.GetValue().ToString());                       
                        var locationId = appointmentLocation.Key;

                        var appointmentType = _appointmentData.AppointmentTypes.FirstOrDefault(a => a.Value == _appointmentsForm.AppointmentType.GetValue().ToString());                       
                        var typeId = appointmentType.Key;

                        // Mapper builds the base model from the form, then the resolved ids and
                        // _selectedDate overwrite its fields, so the saved date is the last picked
                        // one rather than the date input's initial value.
                        AppointmentModel appointment = Mapper.Map<AppointmentModel>(_appointmentsForm);

                        appointment.AppointmentTypeId = typeId;
                        appointment.AppointmentLocationId = locationId;
                        appointment.AppointmentDate = _selectedDate;

                        //Set the current ID of the appointment unless the user is editing the appointment
                        appointment.Id = _currentAppointment == null ? 0 : _currentAppointment.Id;

                        _appointmentsService.Save(appointment);

                        // The success screen starts only after Save returns, and the extra tells
                        // it that the added item was an appointment.
                        var intent = new Intent(Activity, typeof(DallaVik.Droid.UI.Activities.MyData.AddDataSuccessActivity));
                        intent.PutExtra(EIntentExtra.IsAppointment.ToString(), true);
                        StartActivity(intent);
                        // Finishing the host activity removes the form from the back stack, so
                        // Back from the success screen does not return to it.
                        Activity.Finish();

                        //Log analytics event
                        Task.Run(() =>
                        {
                            LogAppointmentAddedAnalyticsEvent();
                        });
                    });
                }
            };         
            return stateButton.Button;
        }

        /// <summary>
        /// Logs the "schedule_appointment" event on the Google Firebase dashboard 
        /// </summary>
        private void LogAppointmentAddedAnalyticsEvent()
        {
            //No parameters need to be sent because the event only produces a count
            var bundle = new Bundle();     
            FirebaseAnalyticsInstance.LogEvent("schedule_appointment", bundle);
        }


        /// <summary>
        /// Fills the location spinner with a placeholder at position 0 followed by every location
        /// text in map order, then wraps the spinner in an input that starts empty.
        /// </summary>
        private ValueInputAndError GetAppointmentLocationInput(View view)
        {
            TextView label = view.FindViewById<TextView>(Resource.Id.AddAppointmentLocationLabel);
            _appointmentLocationSpinner = view.FindViewById<Spinner>(Resource.Id.AddAppointmentLocationSpinner);
            TextView error = view.FindViewById<TextView>(Resource.Id.AddAppointmentLocationError);
                       
            label.Text = Dictionary.Get("AppointmentLocationLabel");

            List<String> appointmentLocationOptions = new List<String>
            {
                Dictionary.Get("AppointmentLocationInputPlaceholder")
            };

            //If the user is currently editing an appointment then
            //Set the selection to the current edit
            int? currentLocationKey = null;
            
            foreach (KeyValuePair<int, string> l in _appointmentData.AppointmentLocations.ToList())
            {
                appointmentLocationOptions.Add(l.Value);
                // Count() - 1 is the position of the entry just added: after the placeholder and
                // two locations the count is 3, so the second location sits at position 2.
                if (_currentAppointment != null && l.Key == _currentAppointment.AppointmentLocationId)           
                    currentLocationKey = appointmentLocationOptions.Count() - 1;
            }

            var locationAdapter = new SpinnerAdapter(Activity, Resource.Layout.LayoutDropDownSpinnerItem,
                appointmentLocationOptions);

            _appointmentLocationSpinner.Adapter = locationAdapter;

            // The two callbacks let the input switch the spinner between red and white
            // backgrounds; an untouched spinner holds an empty value.
            ValueInputAndError appointmentLocationInput = new ValueInputAndError(Activity, setNormalState: SetSpinnerLocationNormal, setErrorState: SetSpinnerLocationError)
            {
                ErrorMessage = error,
                Input = string.Empty
            };                        

            _appointmentLocationSpinner.ItemSelected += (sender, e) =>
            {
                // Position 0 is the placeholder, so choosing it leaves Input unchanged; a real
                // choice stores its text, colours it green and revalidates the form.
                if (e.Position > 0)
                {
                    appointmentLocationInput.Input = ((TextView)e.View).Text;
                    ((TextView)_appointmentLocationSpinner.SelectedView).SetTextColor(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.darkGreenText)));
                    _appointmentsForm.Validate(true);
                }
            };

            // SetSelection runs after the handler is attached, so the selection event for the
            // preselected location reaches that handler.
            if (currentLocationKey != null)
            {
                //Set the spinner selection to the current location of the appointment we're editing
                _appointmentLocationSpinner.SetSelection((int)currentLocationKey);
            }

            return appointmentLocationInput;
        }
       

        /// <summary>
        /// Mirrors GetAppointmentLocationInput for the type spinner: placeholder at position 0,
        /// types after it, and the edited appointment's type preselected by the same Count() - 1
        /// position.
        /// </summary>
        private ValueInputAndError GetAppointmentTypeInput(View view)
        {
            TextView label = view.FindViewById<TextView>(Resource.Id.AddAppointmentTypeLabel);
            _appointmentTypeSpinner = view.FindViewById<Spinner>(Resource.Id.AddAppointmentTypeSpinner);
            TextView error = view.FindViewById<TextView>(Resource.Id.AddAppointmentTypeError);
            
            label.Text = Dictionary.Get("AppointmentTypeLabel");       

            List<String> appointmentTypesOptions = new List<String> {
                Dictionary.Get("AppointmentTypeInputPlaceholder")
            };

            //If the user is currently editing an appointment then
            //Set the selection to the current edit
            int? currentTypeKey = null;

            foreach(KeyValuePair<int, string> t in _appointmentData.AppointmentTypes)
            {
                appointmentTypesOptions.Add(t.Value);

                if (_currentAppointment != null && t.Key == _currentAppointment.AppointmentTypeId)           
                    currentTypeKey = appointmentTypesOptions.Count() - 1;               
            }
            
            var typeAdapter = new SpinnerAdapter(Activity, Resource.Layout.LayoutDropDownSpinnerItem,
                appointmentTypesOptions);

            _appointmentTypeSpinner.Adapter = typeAdapter;

            ValueInputAndError appointmentTypeInput = new ValueInputAndError(Activity, setNormalState: SetSpinnerTypeNormal, setErrorState: SetSpinnerTypeError)
            {
                ErrorMessage = error,
                Input = string.Empty
            };                        

            _appointmentTypeSpinner.ItemSelected += (sender, e) =>
            {
                if (e.Position > 0)
                {
                    appointmentTypeInput.Input = ((TextView)e.View).Text;
                    ((TextView)_appointmentTypeSpinner.SelectedView).SetTextColor(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.darkGreenText)));
                    _appointmentsForm.Validate(true);
                }
            };

            if (currentTypeKey != null)
            {
                //Set the spinner selection to the current type of the appointment we're editing
                _appointmentTypeSpinner.SetSelection((int)currentTypeKey);
            }

            return appointmentTypeInput;
        }

        /// <summary>
        /// Shows _selectedDate in the format loaded in OnCreate and opens the picker on tap. The
        /// wrapper's Input holds the date at build time; later picks update _selectedDate and the
        /// text field, and _selectedDate is what submit saves.
        /// </summary>
        private ValueInputAndError GetDateInput(View view)
        {
            TextView label = view.FindViewById<TextView>(Resource.Id.AddAppointmentDateLabel);
            label.Text = Dictionary.Get("AppointmentDateLabel");

            _dateField = view.FindViewById<TextView>(Resource.Id.AddAppointmentDateText);
            _dateField.Text = _selectedDate.ToString(_dateFormat);

            TextView error = view.FindViewById<TextView>(Resource.Id.AddAppointmentDateError);
    
            _dateField.Click += (object sender, EventArgs e) =>
            {
                ShowDatePickerDialog();
            };

            return new ValueInputAndError(Activity)
            {
                ErrorMessage = error,
                Input = _selectedDate
            };
        }
 
        /// <summary>
        /// Starts the date-then-time sequence with the dialog opened on _selectedDate; the result
        /// comes back through OnDateSet.
        /// </summary>
        private void ShowDatePickerDialog()
        {
            var f = new DatePickerFragment(Activity, _selectedDate, this, EDatePickerType.Future, String.Empty);
            f.Show(Activity.FragmentManager, null);
        }

        /// <summary>
        /// Opens on _pickedDate, so it is only meaningful after OnDateSet has set that field.
        /// </summary>
        private void ShowTimePickerDialog()
        {
            var f = new TimePickerFragment(Activity, _pickedDate, this, String.Empty);
            f.Show(Activity.FragmentManager, null);
        }

        /// <summary>
        /// Android's DatePicker months are zero-based, so monthOfYear 0 becomes month 1 here. The
        /// time is zeroed and then filled in by the time dialog that opens next.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {           
            _pickedDate = new DateTime(year, monthOfYear + 1, dayOfMonth, 0,0,0);
            ShowTimePickerDialog();
        }
        
        /// <summary>
        /// Combines the picked day with the chosen time: hour 14 and minute 30 give 14:30 on that
        /// day. If the time dialog is dismissed, this is not called and _selectedDate keeps its
        /// previous value.
        /// </summary>
        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {           
             TimeSpan timeOfDay = new TimeSpan(hourOfDay, minute, 0);
            _selectedDate = _pickedDate.Date + timeOfDay;          
            _dateField.Text = _selectedDate.ToString(_dateFormat);
        }

        /// <summary>
        /// These four setters are the normal and error callbacks handed to the spinner inputs; each
        /// one swaps only its spinner's background.
        /// </summary>
        public void SetSpinnerTypeError()
        {
            _appointmentTypeSpinner.SetBackgroundResource(Resource.Drawable.BackgroundRoundedCornersRed);
        }

        public void SetSpinnerTypeNormal()
        {
            _appointmentTypeSpinner.SetBackgroundResource(Resource.Drawable.BackgroundRoundedCornersWhite);
        }

        public void SetSpinnerLocationError()
        {
            _appointmentLocationSpinner.SetBackgroundResource(Resource.Drawable.BackgroundRoundedCornersRed);
        }

        public void SetSpinnerLocationNormal()
        {
            _appointmentLocationSpinner.SetBackgroundResource(Resource.Drawable.BackgroundRoundedCornersWhite);
        }
    }
}
