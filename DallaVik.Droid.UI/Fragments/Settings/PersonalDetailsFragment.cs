/*
 * Builds an editable profile form for first name, last name, optional birth year and optional
 * gender, then saves it through IUserService. The constructor reads the cached current user.
 * OnCreateView fills the inputs from that user, then starts a background sync and refills them
 * once it finishes. The "HasChanged" flags record which inputs the user has touched, so a refill
 * never overwrites them, and they also decide whether the save button is enabled. Birth year and
 * gender exist only when IFeaturesService enables them; otherwise their inputs are null and their
 * views hidden. A valid submit maps the form onto the user model, marks it unsynced, saves it and
 * invokes the completion action.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using AutoMapper;

using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Content;
using Android.Animation;

using DallaVik.Data.Enum;
using DallaVik.Business.Constants;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Adapters;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Business.Models;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.App.Helpers;
using Plugin.Connectivity;
using DallaVik.Droid.UI.Models.InputModels;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class PersonalDetailsFragment : BaseFragment
    {
        IUserService _userService;
        IFeaturesService _featuresService;

        Action _completeAction;

        #region FIELDS

        /// <summary>
        /// Set by focus changes, real selections or gender check changes. Once true, UpdateUI
        /// leaves that input alone and the save button becomes enabled.
        /// </summary>
        private bool _firstnameHasChanged, _lastnameHasChanged, _genderHasChanged, _birthyearHasChanged;
        /// <summary>
        /// Index 0 is a placeholder label and the remaining entries are year strings. This list
        /// stays null when birth year is disabled.
        /// </summary>
        private List<string> _birthyearSpinnerValues;
        private Spinner _birthyearSpinner;
        private YourDetailsForm _yourDetailsForm;
        private UserModel _userModel;
        private EditText _firstnameFieldInput;
        private EditText _lastnameFieldInput;
        private readonly string _saveButtonText;
        private readonly bool _showEmail;
        private readonly bool _hideNameFields;
        private readonly bool _loadWithDisabledButton;
        private StateButton _button;
        private RadioGroup _radioGroup;
        private readonly string _dataDisclaimerText;
        #endregion

        public PersonalDetailsFragment(IUserService userService, IFeaturesService featuresService, Action completeAction, string saveButtonText, bool hideNameFields = false, bool loadWithDisabledButton = false, string dataDisclaimerText = null, bool showEmail = false)
        {
            _userService = userService;
            _featuresService = featuresService;
            // Read here, before any view exists, so the first UpdateUI can fill fields from cached
            // data ahead of the sync.
            _userModel = _userService.GetCurrentUser();
            _completeAction = completeAction;

            _showEmail = showEmail;
            _saveButtonText = saveButtonText;
            _hideNameFields = hideNameFields;

            _loadWithDisabledButton = loadWithDisabledButton;
            _dataDisclaimerText = dataDisclaimerText;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate the view
            View view = inflater.Inflate(Resource.Layout.fragment_your_details, container, false);
            if (_showEmail)
            {
                TextView email = view.FindViewById<TextView>(Resource.Id.settings_your_details_email);
                email.Visibility = ViewStates.Visible;
                email.Text = _userModel.EmailAddress;
            }
            // Arguments run left to right, so every setup method has already assigned its fields
            // before the form exists. That is why the gender handler uses a null-conditional on
            // _yourDetailsForm.
            _yourDetailsForm = new YourDetailsForm(Dictionary, SetupFirstname(view), SetupLastname(view), SetUpBirthYear(view), SetupRadioGroup(view), SetUpButton(view), ((BaseActivity)Activity).HideBanner);
            UpdateUI(view);
            // Bound after the first UpdateUI. Focus changes after this point mark a name field as
            // touched.
            BindHasChangedHandler();

            // Syncs in the background, then refreshes the model. The UI update is posted only
            // while the fragment is still attached, which is why Activity uses a null-conditional.
            Task.Run(async () =>
            {
                await _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
                _userModel = _userService.GetCurrentUser();
                Activity?.RunOnUiThread(() => UpdateUI(view));
            });

            if (!string.IsNullOrEmpty(_dataDisclaimerText))
            {
                var dataDisclaimer = view.FindViewById<TextView>(Resource.Id.disclaimertextview);
                dataDisclaimer.Visibility = ViewStates.Visible;
                dataDisclaimer.Text = _dataDisclaimerText;
            }

            return view;
        }

        private void BindHasChangedHandler()
        {
            _firstnameFieldInput.FocusChange += (sender, e) =>
            {
                _firstnameHasChanged = true;
            };

            _lastnameFieldInput.FocusChange += (sender, e) =>
            {
                _lastnameHasChanged = true;
            };

            if (_birthyearSpinner != null)
            {
                _birthyearSpinner.FocusChange += (sender, e) =>
                {
                    _birthyearHasChanged = true;
                };
            }
        }

        private void UpdateUI(View view)
        {
            // Copies a stored value only when it is non-empty, the user has not touched the field
            // and it actually differs. This keeps a second call after sync from disturbing user
            // edits.
            if (!string.IsNullOrEmpty(_userModel.FirstName) && !_firstnameHasChanged && _firstnameFieldInput.Text != _userModel.FirstName)
            {
                _firstnameFieldInput.Text = _userModel.FirstName;
            }

            if (!string.IsNullOrEmpty(_userModel.LastName) && !_lastnameHasChanged && _lastnameFieldInput.Text != _userModel.LastName)
            {
                _lastnameFieldInput.Text = _userModel.LastName;
            }

            if (_birthyearSpinnerValues != null && !string.IsNullOrEmpty(_userModel.YearOfBirth) && !_birthyearHasChanged)
            {
                // Index in the list that includes the placeholder, so a stored year lines up
                // directly with the spinner position.
                int selectedYear = _birthyearSpinnerValues.IndexOf(_userModel.YearOfBirth);
                // The selection raises ItemSelected, but the flag there stays false because the
                // selected text equals the stored year.
                _birthyearSpinner.SetSelection(selectedYear);
            }

            if (!string.IsNullOrEmpty(_userModel.Gender) && !_genderHasChanged)
            {
                // Gender radio buttons are tagged with EGender names in SetupRadioGroup, so the
                // stored gender string finds its button by tag.
                RadioButton currentGenderOption = (RadioButton)view.FindViewWithTag(_userModel.Gender);
                if (currentGenderOption != null)
                {
                    // Checking the button raises the group's CheckedChange, which sets
                    // _genderHasChanged and validates.
                    currentGenderOption.Checked = true;
                }
            }

            _yourDetailsForm.Validate(true);

            // Enabled whenever any input is flagged as touched. It is also enabled whenever the
            // fragment was not asked to load with a disabled button.
            _yourDetailsForm.SubmitButton.Enabled = _genderHasChanged || _lastnameHasChanged || _birthyearHasChanged || _firstnameHasChanged || !_loadWithDisabledButton;
        }

        private void SaveDetails()
        {
            // AutoMapper's overload with a destination maps the form onto the existing _userModel,
            // so fields the form lacks keep their values.
            var yourDetailsFormMapped = Mapper.Map<YourDetailsForm, UserModel>(_yourDetailsForm, _userModel);

            if (_yourDetailsForm.BirthYearField != null)
            {
                // Birth year and gender are copied separately from their input objects, and
                // skipped when the feature built no input.
                yourDetailsFormMapped.YearOfBirth = _yourDetailsForm.BirthYearField.GetValue().ToString();
            }

            if (_yourDetailsForm.GenderField != null)
            {
                yourDetailsFormMapped.Gender = _yourDetailsForm.GenderField.GetValue().ToString();
            }


            // Marked unsynced so the saved change is distinguishable from server data still to be
            // synced.
            yourDetailsFormMapped.IsSynced = false;

            _userService.UpdateUser(yourDetailsFormMapped);
        }

        private Button SetUpButton(View view)
        {
            _button = view.FindViewById<StateButton>(Resource.Id.your_details_form_button);
            _button.SetText(_saveButtonText);
            _button.Button.Click += (sender, e) =>
            {
                // Saves and completes only when validation passes. Live updates elsewhere call
                // Validate(true), while this submit path calls Validate(false).
                if (_yourDetailsForm.Validate(false))
                {
                    SaveDetails();
                    _completeAction?.Invoke();
                }
            };
            return _button.Button;
        }

        private TextInputAndError SetupFirstname(View view)
        {
            TextView textViewLabel = view.FindViewById<TextView>(Resource.Id.firstname_label);
            textViewLabel.Text = Dictionary.Get("FirstNameLabel");

            TextView errorMessage = view.FindViewById<TextView>(Resource.Id.firstname_validation_message);
            _firstnameFieldInput = view.FindViewById<EditText>(Resource.Id.firstname_input);
            _firstnameFieldInput.Hint = Dictionary.Get("FirstNamePlaceholderText");

            var textInput = new TextInputAndError(Activity)
            {
                ErrorMessage = errorMessage,
                Input = _firstnameFieldInput
            };

            // Hidden name fields stay part of the form, so they are still filled and mapped on
            // save.
            if (_hideNameFields)
            {
                _firstnameFieldInput.Visibility = ViewStates.Gone;
                errorMessage.Visibility = ViewStates.Gone;
                textViewLabel.Visibility = ViewStates.Gone;
            }

            return textInput;
        }

        private TextInputAndError SetupLastname(View view)
        {
            TextView textViewLabel = view.FindViewById<TextView>(Resource.Id.lastname_label);
            textViewLabel.Text = Dictionary.Get("SurnameLabel");

            TextView errorMessage = view.FindViewById<TextView>(Resource.Id.lastname_validation_message);
            _lastnameFieldInput = view.FindViewById<EditText>(Resource.Id.lastname_input);
            _lastnameFieldInput.Hint = Dictionary.Get("LastNamePlaceholderText");

            var textInput = new TextInputAndError(Activity)
            {
                ErrorMessage = errorMessage,
                Input = _lastnameFieldInput
            };

            if (_hideNameFields)
            {
                _lastnameFieldInput.Visibility = ViewStates.Gone;
                errorMessage.Visibility = ViewStates.Gone;
                textViewLabel.Visibility = ViewStates.Gone;
            }

            return textInput;
        }

        private ValueInputAndError SetUpBirthYear(View view)
        {
            if (_featuresService.IsBirthYearEnabled())
            {
                TextView textViewLabel = view.FindViewById<TextView>(Resource.Id.birthyear_label);
                textViewLabel.Text = Dictionary.Get("ProfileSetupYearOfBirthDefaultText");

                _birthyearSpinner = view.FindViewById<Spinner>(Resource.Id.yearofbirth_spinner);
                // The placeholder goes first, so position 0 means "no year chosen".
                _birthyearSpinnerValues = new List<string>(new string[] { Dictionary.Get("ProfileSetupBirthYearLabelText") });

                DateTime lowest = new DateTime(Constants.LowestBirthYear, 1, 1);
                // With the current year written as Y, the loop adds years from Y minus
                // Constants.MinAge down to Constants.LowestBirthYear + 1. For example, if Y minus
                // MinAge is LowestBirthYear + 3, three years are added, newest first, and
                // LowestBirthYear itself is never listed.
                for (int i = DateTime.Now.Year - lowest.Year - Constants.MinAge; i > 0; i--)
                {
                    _birthyearSpinnerValues.Add((Constants.LowestBirthYear + i).ToString());
                }

                var adapter = new SpinnerAdapter(Activity, Resource.Layout.row_spinner, _birthyearSpinnerValues);
                _birthyearSpinner.Adapter = adapter;

                TextView errorMessage = view.FindViewById<TextView>(Resource.Id.birthyear_validation_message);
                // The two callbacks let the input switch the spinner background between its error
                // and normal borders.
                var birthYearField = new ValueInputAndError(Activity, SetSpinnerNormal, SetSpinnerError)
                {
                    ErrorMessage = errorMessage,
                    Input = String.Empty
                };

                _birthyearSpinner.ItemSelected += (sender, e) =>
                {
                    // A real year updates the input, flags a change only if it differs from the
                    // stored year, recolours the selected text and revalidates.
                    if (e.Position > 0)
                    {
                        birthYearField.Input = ((TextView)e.View).Text;
                        _birthyearHasChanged |= ((TextView)e.View).Text != _userModel.YearOfBirth;
                        ((TextView)_birthyearSpinner.SelectedView).SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.text_color)));
                        _yourDetailsForm.Validate(true);
                    }
                    else
                    {
                        // Choosing the placeholder empties the input, so validation sees no year.
                        birthYearField.Input = String.Empty;
                    }
                };

                return birthYearField;
            }
            // With the feature off, the label, message and spinner are hidden and null is
            // returned. The fields that depend on them then stay null.
            view.FindViewById<TextView>(Resource.Id.birthyear_label).Visibility = ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.birthyear_validation_message).Visibility = ViewStates.Gone;
            view.FindViewById<Spinner>(Resource.Id.yearofbirth_spinner).Visibility = ViewStates.Gone;
            
            return null;
        }

        private RadioGroupInputAndError SetupRadioGroup(View view)
        {
            if (_featuresService.IsGenderEnabled())
            {
                TextView textViewLabel = view.FindViewById<TextView>(Resource.Id.gender_label);
                textViewLabel.Text = Dictionary.Get("SelectGenderText");

                RadioButton male = view.FindViewById<RadioButton>(Resource.Id.male);

                male.Tag = EGender.Male.ToString();
                male.Text = Dictionary.Get("GenderMale");

                RadioButton female = view.FindViewById<RadioButton>(Resource.Id.female);
                female.Tag = EGender.Female.ToString();
                female.Text = Dictionary.Get("GenderFemale");

                RadioButton other = view.FindViewById<RadioButton>(Resource.Id.other);
                other.Tag = EGender.Other.ToString();
                other.Text = Dictionary.Get("GenderOther");

                _radioGroup = view.FindViewById<RadioGroup>(Resource.Id.gender_radiobutton_group);

                var radioGroupInput = new RadioGroupInputAndError(Activity);
                radioGroupInput.Input = _radioGroup;
                radioGroupInput.ErrorMessage = view.FindViewById<TextView>(Resource.Id.gender_validation_message);

                // Any check change, whether by the user, UpdateUI or ClearCheck, marks gender as
                // touched and revalidates once the form exists.
                _radioGroup.CheckedChange += (sender, e) =>
                {
                    _genderHasChanged = true;
                    _yourDetailsForm?.Validate(true);
                };
                return radioGroupInput;
            }

            view.FindViewById<TextView>(Resource.Id.gender_label).Visibility = ViewStates.Gone;
            view.FindViewById<RadioGroup>(Resource.Id.gender_radiobutton_group).Visibility = ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.gender_validation_message).Visibility = ViewStates.Gone;
            
            return null;
        }

        public void SetSpinnerError()
        {
            _birthyearSpinner.SetBackgroundResource(Resource.Drawable.spinner_border_error);
        }

        public void SetSpinnerNormal()
        {
            _birthyearSpinner.SetBackgroundResource(Resource.Drawable.spinner_border_normal);
        }

        /// <summary>
        /// Resetting the spinner to the placeholder raises ItemSelected and empties the year input.
        /// Clearing the radio group raises CheckedChange.
        /// </summary>
        public void ClearFields()
        {
            _birthyearSpinner.SetSelection(0);
            _radioGroup.ClearCheck();
            _button.Button.Enabled = false;
        }
    }
}
