/*
 * Builds a data entry form for one measurement group, with one numeric input per measurement, a
 * date field and a save button. Inputs are kept in _dataInputs in the same order as the group's
 * measurements, and both Validate and the keyboard Next handling rely on that index match. Stored
 * values for the selected date are loaded on the first resume and again whenever a new date is
 * picked, and each load re-runs range validation. The save button stays disabled until the inputs
 * meet the group's required rule. Saving maps the non-empty inputs and stores them for the
 * selected date on a background task, then opens the success screen and finishes this activity.
 * With three or more measurements, each input sits in a collapsible section that opens and closes
 * as the user moves between inputs.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Graphics.Drawable;
using Android.Text;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Adapters.MyData;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Enums;
using DallaVik.Droid.UI.Filters;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Fragments.Pickers;
using DallaVik.Droid.UI.ViewHolders;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DallaVik.Droid.UI.Fragments.MyData
{
    /// <summary>
    /// Acts as its own date listener, so the picker reports the chosen date back through OnDateSet.
    /// </summary>
    public class MyDataAddFragment : BaseFragment, DatePickerDialog.IOnDateSetListener
    {
        private readonly IMeasurementService _measurementService;
        /// <summary>
        /// One view holder per measurement, added in the order of _measurementGroup.Measurements,
        /// so index i here belongs to measurement i there.
        /// </summary>
        private readonly List<AddDataMeasurementViewHolder> _dataInputs = new List<AddDataMeasurementViewHolder>();

        /// <summary>
        /// Date the readings are saved under. OnDateSet replaces it, but only when not editing,
        /// because date field clicks are ignored while editing.
        /// </summary>
        private DateTime _selectedDate;
        private readonly MeasurementGroupModel _measurementGroup;
        /// <summary>
        /// Measurement whose section opens first when disclosures are shown; -1 means none is
        /// chosen, and the first section opens instead.
        /// </summary>
        private readonly int _measurementId;
        private readonly bool _isEditing;
        
        private string _dateFormat;
        private TextView _dateField;
        private StateButton _stateButton;

        /// <summary>
        /// Groups with at least this many measurements get collapsible sections. For example, 2
        /// measurements use the plain layout and 3 use the disclosure layout.
        /// </summary>
        private const int MEASUREMENT_DISCLOSURE_AMOUNT = 3;
        private const int INPUT_DECIMAL_PLACES = 4; // No of decimal places we allow
        private bool _showDisclosures;
        private bool _dataLoaded;
        /// <summary>
        /// When true, finishing an input collapses its section and a chosen _measurementId opens
        /// first. When false, only the first section opens at the start.
        /// </summary>
        private readonly bool ENABLE_SMART_FOCUS = true;

        private Color _primaryColor;

        public MyDataAddFragment(IMeasurementService measurementService, MeasurementGroupModel measurementGroup, int measurementId, DateTime selectedDate, bool isEditing, Color primaryColor) : base()
        {
            _measurementService = measurementService;
            _measurementGroup = measurementGroup;
            _measurementId = measurementId;
            _selectedDate = selectedDate;
            _isEditing = isEditing;
            _primaryColor = primaryColor;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Read in OnCreate because OnCreateView and OnDateSet both format _selectedDate with
            // it, and OnCreate runs before them.
            _dateFormat = Resources.GetString(Resource.String.app_my_data_date_display_format);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_my_data_add, container, false);

            #region Date
            TextView dateLabel = view.FindViewById<TextView>(Resource.Id.fragment_my_data_add_information_label);
            dateLabel.Text = Dictionary.Get("MeasurementInputDateLabel");

            ImageView calendarIcon = view.FindViewById<ImageView>(Resource.Id.fragment_my_data_add_date_icon);
            DrawableCompat.SetTint(calendarIcon.Drawable, (int)_primaryColor);

            _dateField = view.FindViewById<TextView>(Resource.Id.add_reading_date_field);
            _dateField.Text = _selectedDate.ToString(_dateFormat);
            _dateField.Click += (sender, e) =>
            {
                if (_isEditing)
                {
                    // Don't allow updating the date field when editing
                    return;
                }
                ShowDatePickerDialog();
            };
            #endregion

            #region Save

            _stateButton = view.FindViewById<StateButton>(Resource.Id.fragment_my_data_add_save_button);
            _stateButton.SetText(Dictionary.Get("MeasurementInputSaveButtonText"));
            // Starts disabled; InputKeychangeEvent enables it once the inputs meet the group's
            // required rule.
            _stateButton.Button.Enabled = false;

            _stateButton.Button.Click += (sender, e) =>
            {
                // Validate also marks out-of-range inputs, so a failed click leaves the errors
                // visible and saves nothing.
                if (Validate())
                {
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        // Empty inputs are dropped, so only measurements that have a value are
                        // mapped and saved.
                        var dataPoints = _dataInputs.Where(a => !string.IsNullOrEmpty(a.Input.Text));
                        var measurementDataCollection = Mapper.Map<IEnumerable<MeasurementDataModel>>(dataPoints);

                        // Save this reading
                        _measurementService.Save(measurementDataCollection, _selectedDate);

                        Intent intent = new Intent(Activity, typeof(AddDataSuccessActivity));
                        intent.PutExtra(EIntentExtra.MeasurementGroupId.ToString(), _measurementGroup.Id);
                        intent.PutExtra(EIntentExtra.MeasurementIsEditing.ToString(), _isEditing);
                        StartActivity(intent);
                        Activity.Finish();

                        // The analytics event is logged on its own task, after the navigation
                        // calls.
                        System.Threading.Tasks.Task.Run(() => LogMeasurementAddedAnalyticEvent());
                    });
                }
            };

            #endregion

            #region Additional Information
            if (string.IsNullOrEmpty(_measurementGroup.AdditionalInformation))
            {
                // Hide additional information container
                LinearLayout disclaimerContainer = view.FindViewById<LinearLayout>(Resource.Id.fragment_my_data_add_disclaimer_container);
                disclaimerContainer.Visibility = ViewStates.Gone;
            }
            else
            {
                // Set additional information label
                TextView informationText = view.FindViewById<TextView>(Resource.Id.fragment_my_data_add_information_text);
                informationText.Text = _measurementGroup.AdditionalInformation;
            }

            #endregion

            #region Measurements

            LinearLayout measurementContainer = view.FindViewById<LinearLayout>(Resource.Id.fragment_my_data_add_measurements_container);

            // Decided once per view build, so every view holder below is inflated with the same
            // layout choice.
            _showDisclosures = _measurementGroup.Measurements.Count() >= MEASUREMENT_DISCLOSURE_AMOUNT;

            int measurementIndex = 0;
            foreach (MeasurementModel measurement in _measurementGroup.Measurements)
            {
                View disclosureContainer;

                if (_showDisclosures)
                {
                    // Show disclosures
                    disclosureContainer = LayoutInflater.Inflate(Resource.Layout.view_input_measurement_layout_disclosure, measurementContainer, false);
                }
                else
                {
                    // Don't show disclosures
                    disclosureContainer = LayoutInflater.Inflate(Resource.Layout.view_input_measurement_layout, measurementContainer, false);
                }

                AddDataMeasurementViewHolder vh = new AddDataMeasurementViewHolder(disclosureContainer)
                {
                    MeasurementId = measurement.Id
                };

                _dataInputs.Add(vh);

                vh.Label.Text = measurement.DisplayName;
                vh.Input.Hint = Dictionary.Get("MeasurementInputPlaceholderText");
                vh.Input.SetFilters(new IInputFilter[] { new DecimalFilter(INPUT_DECIMAL_PLACES) }); // Max INPUT_DECIMAL_PLACES decimal places

                // Every change to any input re-evaluates whether the save button is enabled.
                vh.Input.TextChanged += InputKeychangeEvent;

                vh.Input.FocusChange += (sender, e) =>
                {
                    vh.Layout.Selected = e.HasFocus;

                    if (e.HasFocus)
                    {
                        // Clear error when focused
                        vh.Error.Text = "";
                        vh.Layout.SetBackgroundResource(Resource.Drawable.background_input_container);
                    }
                    else
                    {
                        // Losing focus re-checks every input, not only this one, so all error
                        // displays are refreshed together.
                        Validate();
                    }
                };

                vh.Unit.Text = measurement.UnitOfMeasurementSymbol;
                DrawableCompat.SetTint(vh.LabelColor.Drawable, (int)_primaryColor);

                #region Wire up disclosures
                // If disclosures are enabled, collapse the input and show the relevant disclosure header
                if (_showDisclosures)
                {
                    // While the section is collapsed, its header shows the input's text.
                    // CloseDisclosure and UpdateDataFromDb refresh that header again.
                    vh.DisclosureHeaderValue.Text = vh.Input.Text;

                    vh.DisclosureHeader.Click += (sender, e) =>
                    {
                        if (vh.IsDisclosed)
                        {
                            CloseDisclosure(vh);
                        }
                        else
                        {
                            OpenDisclosure(vh);
                        }
                    };

                    // Focus changes for wiring disclosures
                    if (measurementIndex < _measurementGroup.Measurements.Count() - 1)
                    {
                        // This is not the last input, so we have a next button on the keyboard

                        vh.Input.ImeOptions = Android.Views.InputMethods.ImeAction.Next;

                        vh.Input.EditorAction += (sender, e) =>
                        {
                            if (ENABLE_SMART_FOCUS)
                            {
                                CloseDisclosure(vh);
                            }

                            // Finds the next view holder by this measurement's position in the
                            // group, which relies on _dataInputs having the same order.
                            AddDataMeasurementViewHolder nextMeasurement = _dataInputs[_measurementGroup.Measurements.ToList().IndexOf(measurement) + 1];

                            OpenDisclosure(nextMeasurement);

                            nextMeasurement.Input.RequestFocus();
                        };
                    }
                    else
                    {
                        // This is the last input
                        vh.Input.EditorAction += (sender, e) =>
                        {
                            if (ENABLE_SMART_FOCUS)
                            {
                                CloseDisclosure(vh);
                            }

                            // On the last input, the done action clears focus, which runs Validate
                            // through the focus handler, and then hides the keyboard.
                            vh.Input.ClearFocus();
                            ((BaseActivity)Activity).CloseKeyboard(vh.Input);
                        };
                    }
                }
                #endregion

                // Add to container
                measurementContainer.AddView(disclosureContainer);

                measurementIndex++;
            }
            #endregion

            #region Disclosure Setup
            if (_showDisclosures)
            {
                // If _measurementId matches no input, no section is opened.
                if (ENABLE_SMART_FOCUS && _measurementId != -1)
                {
                    // Open the relevant disclosure

                    AddDataMeasurementViewHolder vh = _dataInputs.FirstOrDefault(a => a.MeasurementId == _measurementId);
                    if (vh != null)
                    {
                        OpenDisclosure(vh);
                    }
                }
                else
                {
                    // Open the first disclosure
                    AddDataMeasurementViewHolder vh = _dataInputs[0];
                    // Disclosures require at least three measurements, so index 0 exists here.
                    OpenDisclosure(vh);
                }
            }
            #endregion

            return view;
        }

        /// <summary>
        /// Reports the add, with the group's display name as the item variant. It is called from
        /// the save task.
        /// </summary>
        private void LogMeasurementAddedAnalyticEvent()
        {
            Bundle bundle = new Bundle();
            bundle.PutString("item_variant", _measurementGroup.DisplayName);

            FirebaseAnalyticsInstance.LogEvent("add_measurement", bundle);
        }

        /// <summary>
        /// Expands a section: shows the input and its error text, and hides the collapsed header
        /// value.
        /// </summary>
        private void OpenDisclosure(AddDataMeasurementViewHolder vh)
        {
            vh.Layout.Visibility = ViewStates.Visible;
            vh.Error.Visibility = ViewStates.Visible;
            vh.DisclosureIcon.SetImageResource(Resource.Drawable.icon_arrow_up);
            vh.DisclosureHeaderValue.Visibility = ViewStates.Gone;
            vh.IsDisclosed = true;
        }

        /// <summary>
        /// Collapses a section. If the last Validate flagged this input, the header shows the error
        /// icon; otherwise it shows the input's current text.
        /// </summary>
        private void CloseDisclosure(AddDataMeasurementViewHolder vh)
        {
            vh.Layout.Visibility = ViewStates.Gone;
            vh.DisclosureIcon.SetImageResource(Resource.Drawable.icon_arrow_down);
            vh.DisclosureHeaderValue.Visibility = ViewStates.Visible;

            if (vh.IsError)
            {
                vh.ErrorIcon.Visibility = ViewStates.Visible;
                vh.DisclosureHeaderValue.Visibility = ViewStates.Gone;
            }
            else
            {
                vh.DisclosureHeaderValue.Visibility = ViewStates.Visible;
                vh.DisclosureHeaderValue.Text = vh.Input.Text;
                vh.ErrorIcon.Visibility = ViewStates.Gone;
            }

            vh.IsDisclosed = false;
        }

        /// <summary>
        /// Checks each input against its measurement's bounds, sets or clears that input's error
        /// display, and returns false if any input is out of range. Empty inputs are left as they
        /// are and count as valid.
        /// </summary>
        private bool Validate()
        {
            bool isValid = true;

            int index = 0;
            foreach (var measurement in _measurementGroup.Measurements)
            {
                /*
                    Our Server will provide a max/min of 0.0 as a way of saying there is no minimum/maximum
                */
                if (measurement.MinimumValue == 0.0 && measurement.MaximumValue == 0.0)
                {
                    // Bounds of 0.0 and 0.0 skip the check, but index still advances so view
                    // holders stay aligned with measurements.
                    index++;
                    continue;
                }

                AddDataMeasurementViewHolder vh = _dataInputs.ElementAt(index);

                string val = vh.Input.Text;

                if (!string.IsNullOrEmpty(val))
                {
                    // Either separator is taken as the decimal point; a lone separator reads as 0
                    double.TryParse(val.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double value);

                    // Example: with a maximum of 10, the input "12,5" parses to 12.5, which
                    // exceeds 10 and shows the maximum error.
                    if (value > measurement.MaximumValue)
                    {
                        isValid = false;

                        vh.Error.Text = String.Format(Dictionary.Get("MeasurementInputMaximumErrorText"), measurement.MaximumValue);
                        vh.Error.Visibility = ViewStates.Visible;
                        vh.Layout.SetBackgroundResource(Resource.Drawable.background_input_container_error);
                        vh.IsError = true;
                    }
                    else if (value < measurement.MinimumValue)
                    {
                        isValid = false;

                        vh.Error.Text = String.Format(Dictionary.Get("MeasurementInputMinimumErrorText"), measurement.MinimumValue);
                        vh.Error.Visibility = ViewStates.Visible;
                        vh.Layout.SetBackgroundResource(Resource.Drawable.background_input_container_error);
                        vh.IsError = true;
                    }
                    else
                    {
                        // In range, so any earlier error text, error background and error flag are
                        // reset.
                        vh.Error.Text = "";
                        vh.Layout.SetBackgroundResource(Resource.Drawable.background_input_container);
                        vh.IsError = false;

                        if (vh.ErrorIcon != null)
                        {
                            vh.ErrorIcon.Visibility = ViewStates.Gone;
                        }
                    }
                }

                index++;
            }

            return isValid;
        }

        private void ShowDatePickerDialog()
        {
            var fragment = new DatePickerFragment(Activity, _selectedDate, this, EDatePickerType.Past, "");
            fragment.Show(Activity.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's monthOfYear is zero-based, so 0 becomes month 1. The time is fixed at
            // noon UTC.
            _selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth, 12, 0, 0, DateTimeKind.Utc);
            _dateField.Text = _selectedDate.ToString(_dateFormat);

            // Replaces the input values with whatever is stored for the new date.
            UpdateDataFromDb();
        }

        /// <summary>
        /// Clears every input, then fills in those that have a stored value for _selectedDate;
        /// measurements without data stay empty. Clearing and appending fire TextChanged, so the
        /// save button state follows. If the service returns null, the inputs keep their current
        /// text. Validate runs in both cases.
        /// </summary>
        private void UpdateDataFromDb()
        {
            IEnumerable<MeasurementDataModel> measurementData = _measurementService.GetMeasurementDataForDate(_selectedDate);

            if (measurementData != null)
            {
                foreach (AddDataMeasurementViewHolder item in _dataInputs)
                {
                    MeasurementDataModel data = measurementData.FirstOrDefault(a => a.MeasurementId == item.MeasurementId);

                    item.Input.Text = "";

                    if (_showDisclosures)
                    {
                        item.DisclosureHeaderValue.Text = "";
                    }

                    if (data != null)
                    {
                        item.Input.Append(data.Value.ToString());

                        if (_showDisclosures)
                        {
                            item.DisclosureHeaderValue.Text = data.Value.ToString();
                        }
                    }

                }
            }

            Validate();
        }

        /// <summary>
        /// Groups that require all measurements need every input filled; otherwise one filled input
        /// is enough. For example, two of three inputs filled enables saving only when not all are
        /// required.
        /// </summary>
        private void InputKeychangeEvent(object sender, TextChangedEventArgs e)
        {
            if (_measurementGroup.AllMeasurementsRequired)
            {
                _stateButton.Button.Enabled = _dataInputs.Select(a => a.Input).All(a => !string.IsNullOrEmpty(a.Text));
            }
            else
            {
                _stateButton.Button.Enabled = _dataInputs.Select(a => a.Input).Any(a => !string.IsNullOrEmpty(a.Text));
            }
        }

        public override void OnResume()
        {
            // Load the stored values once, so values typed before a pause are kept
            if (!_dataLoaded)
            {
                UpdateDataFromDb();
                _dataLoaded = true;
            }
            base.OnResume();
        }
    }
}
