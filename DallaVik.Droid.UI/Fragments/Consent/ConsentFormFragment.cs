/*
 * Builds a consent screen with a mandatory terms checkbox linking to the terms and privacy pages,
 * a hidden optional research checkbox, a marketing email radio choice and a continue button. The
 * checkbox and radio handlers share two flags. They enable the button only once the mandatory box
 * is ticked and the radio has changed at least once. On tap the form is validated, and when online
 * the caller's continue action receives the optional checkbox state and the parsed marketing
 * choice. Constructor arguments decide whether a terms-updated notice and an already-subscribed
 * disclaimer appear.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Droid.UI.Models.InputModels;
using DallaVik.ServiceAccess.Config;
using Plugin.Connectivity;

namespace DallaVik.Droid.UI.Fragments.Consent {
    public class ConsentFormFragment : BaseFragment {
        private ConsentForm _consentForm;
        /// <summary>
        /// Called with two flags in this order: the optional checkbox's checked state, then the
        /// marketing value from GetMarketingRadioValue.
        /// </summary>
        private readonly Action<bool, bool> _continueAction;
        private bool _showUpdatedText;
        private StateButton _button;
        /// <summary>
        /// Set on the first radio change and never cleared. After that, the button state depends
        /// only on the mandatory checkbox.
        /// </summary>
        private bool _marketingRadioHasChanged;
        private bool _mandatoryCheckboxIsChecked;
        private UserModel _currentUser;

        public ConsentFormFragment(Action<bool, bool> continueAction, UserModel currentUser, bool showUpdatedText = false) {
            _continueAction = continueAction;
            _currentUser = currentUser;
            _showUpdatedText = showUpdatedText;
        }

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var view = inflater.Inflate(Resource.Layout.consent_form_layout, container, false);

            var mandatoryCheckbox = SetUpMandatoryCheckbox(view);
            var optionalCheckbox = SetUpOptionalCheckbox(view);
            var marketingRadio = SetUpMarketingCheckbox(view);
            setupMarketingDisclaimerText(view);

            // SetUpButton runs after the change handlers are attached. That is enough, because the
            // handlers read _button only when the user taps, and by then it is set.
            StateButton button = SetUpButton(view);

            // The hidden optional checkbox still goes into the form, so its unchecked state is
            // what ConsentButtonHandler reports.
            _consentForm = new ConsentForm(Dictionary, mandatoryCheckbox, optionalCheckbox, marketingRadio, button.Button, null);

            if(_showUpdatedText) {
                TextView termsUpdatedTextView = view.FindViewById<TextView>(Resource.Id.consent_form_terms_updated_textview);
                termsUpdatedTextView.Visibility = ViewStates.Visible;
                termsUpdatedTextView.Text = Dictionary.Get("ConsentPageTermsUpdatedText");
            }

            return view;
        }

        private void setupMarketingDisclaimerText(View view) {
            var prexistingConsentDisclaimerText = view.FindViewById<TextView>(Resource.Id.consent_marketing_prexisting_disclaimer_textview);
            // Shown only for a known user already subscribed to marketing email; with no user the
            // disclaimer is hidden.
            if(_currentUser != null && _currentUser.EmailMarketingSubscribed) {
                prexistingConsentDisclaimerText.Text = Dictionary.Get("ConsentMarketingAlreadySubscribed");
            }else {
                prexistingConsentDisclaimerText.Visibility = ViewStates.Gone;
            }
        }

        private RadioGroupInputAndError SetUpMarketingCheckbox(View view) {
            string marketingConsentText = Dictionary.Get("ConsentMarketingDescriptionText");
            var descriptionTextView = view.FindViewById<TextView>(Resource.Id.consent_marketingt_description);
            descriptionTextView.Text = marketingConsentText;

            string marketingPreferenceInstructionText = Dictionary.Get("ConsentMarketingPreferencesInstruction");
            var preferenceInstructionTextView = view.FindViewById<TextView>(Resource.Id.consent_marketing_options_instruction);
            preferenceInstructionTextView.Text = marketingPreferenceInstructionText;

            string confirmText = Dictionary.Get("ConsentConfirmEmailSubscriptionText");
            var radioButtonConfirm = view.FindViewById<RadioButton>(Resource.Id.consent_marketing_confirm_radiobutton);
            radioButtonConfirm.Text = confirmText;

            string rejectText = Dictionary.Get("ConsentRejectEmailSubscriptionText");
            var radioButtonReject = view.FindViewById<RadioButton>(Resource.Id.consent_marketing_reject_radiobutton);
            radioButtonReject.Text = rejectText;

            var marketingRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.consent_marketing_radiogroup);
            var errorMessage = view.FindViewById<TextView>(Resource.Id.consent_marketing_error_textview);

            var radioGroupInput = new RadioGroupInputAndError(Activity) {
                ErrorMessage = errorMessage,
                Input = marketingRadioGroup
            };

            marketingRadioGroup.CheckedChange += (sender, e) => {
                _marketingRadioHasChanged = true;
                _button.Button.Enabled = _mandatoryCheckboxIsChecked && _marketingRadioHasChanged;
            };

            return radioGroupInput;
        }

        private CheckBoxAndError SetUpMandatoryCheckbox(View view) {
            var textView = view.FindViewById<TextView>(Resource.Id.consent_cb_textView);
            var consentTextFormat = Dictionary.Get("ConsentPageTermsDataText");
            string url = string.Format(Constants.DallaVikSchemeFormatted, Dictionary.Get("TermsAndConditionsPageNodeId"));
            string privacy = string.Format(Constants.DallaVikSchemeFormatted, Dictionary.Get("PrivacyPolicyPageNodeId"));
            // The dictionary text is a format string: {0} gets the terms link and {1} the privacy
            // link, each built from Constants.DallaVikSchemeFormatted and a page node id.
            // Rendering it as HTML with LinkMovementMethod makes the links tappable.
            consentTextFormat = string.Format(consentTextFormat, url, privacy);
            textView.TextFormatted = HtmlStringHelpers.FromHtml(consentTextFormat);
            textView.MovementMethod = LinkMovementMethod.Instance;

            var button = view.FindViewById<CheckBox>(Resource.Id.consent_cb);
            button.Text = Dictionary.Get("AcceptTermsCondiditionsLabel");

            var errorMessage = view.FindViewById<TextView>(Resource.Id.consent_cb_error_textview);

            var input = new CheckBoxAndError(Activity) {
                ErrorMessage = errorMessage,
                Input = button
            };

            button.CheckedChange += (sender, e) => {
                _mandatoryCheckboxIsChecked = e.IsChecked;
                _button.Button.Enabled = _mandatoryCheckboxIsChecked && _marketingRadioHasChanged;
            };

            return input;
        }

        private CheckBoxAndError SetUpOptionalCheckbox(View view) {
            var textView = view.FindViewById<TextView>(Resource.Id.consent_cb_optional_textView);
            var consentTextFormat = Dictionary.Get("ContentPageResearchDataText");
            textView.TextFormatted = HtmlStringHelpers.FromHtml(consentTextFormat);
            textView.MovementMethod = LinkMovementMethod.Instance;

            var button = view.FindViewById<CheckBox>(Resource.Id.consent_cb_optional);
            button.Text = Dictionary.Get("AcceptDataResearchLabel");

            var errorMessage = view.FindViewById<TextView>(Resource.Id.consent_cb_optional_error_textview);

            var input = new CheckBoxAndError(Activity) {
                ErrorMessage = errorMessage,
                Input = button
            };

            // Hidden right after setup, yet still returned so the form can read it.
            button.Visibility = ViewStates.Gone;
            textView.Visibility = ViewStates.Gone;
            errorMessage.Visibility = ViewStates.Gone;

            return input;
        }

        private StateButton SetUpButton(View view) {
            _button = view.FindViewById<StateButton>(Resource.Id.consent_sd_btn);
            _button.SetText(Dictionary.Get("ProfileSetupContinueButtonText"));
            _button.Button.Click += ((BaseActivity)Activity).RunIfNotBusy(ConsentButtonHandler);
            // Starts disabled; only the two change handlers above can enable it.
            _button.Button.Enabled = false;
            return _button;
        }

        private Task ConsentButtonHandler(object sender, EventArgs e) {
            // When validation fails, nothing runs and a completed task is returned.
            if(_consentForm.Validate(false)) {
                Activity.RunOnUiThread(() => _button.StartBusy());
                // The connectivity check and the continue action run off the UI thread. The busy
                // state is cleared after either branch, once the action returns.
                return Task.Run(() => {
                    if(CrossConnectivity.Current.IsConnected) {
                        _continueAction?.Invoke(((Android.Widget.CheckBox)_consentForm.OptionalCheckbox.Input).Checked, GetMarketingRadioValue());
                    } else {
                        ((BaseActivity)Activity).ShowInternetConnectionAlert();
                    }
                    Activity.RunOnUiThread(() => _button.StopBusy());
                });
            }

            return Task.FromResult(0);
        }

        private bool GetMarketingRadioValue() {
            // Defaults to false. A string that bool.TryParse rejects, or any exception while
            // reading the radio (such as a null value before ToString), leaves it false. For
            // example, "True" gives true and "yes" gives false.
            bool marketingRadioValue = false;
            try {
                bool.TryParse(_consentForm.MarketingRadio.GetValue().ToString(), out marketingRadioValue);
            } catch {
            }

            return marketingRadioValue;
        }
    }
}
