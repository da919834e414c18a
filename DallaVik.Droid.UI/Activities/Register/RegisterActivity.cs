/*
 * Collects email, password, names and an age declaration, then registers the account through the
 * account service and routes the user by whether a link id came in the launching intent. The
 * intent extras are read in OnCreate before base.OnCreate, and SetupEmail relies on _email already
 * being set when the form is built. A submit click runs RegisterClickHandler, which awaits
 * TryRegisterUser. Registration runs on a background task that maps the form to a RegisterModel.
 * On success, a link id leads to an immediate login and profile setup; otherwise the success
 * screen opens. The busy state of the button is switched on and off through RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Widget;
using Android.Webkit;
using Android.Support.Design.Widget;
using AutoMapper;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Login;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Models.Forms;
using System;
using Plugin.Connectivity;
using System.Threading.Tasks;
using Unity;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.Models.InputModels;
using DallaVik.Droid.UI.Activities.Consent;
using System.Collections.Generic;
using DallaVik.Business.Constants;
using System.Text;
using Android.Util;
using DallaVik.Droid.UI.Fragments.Register;
using DallaVik.Business.Enum;

namespace DallaVik.Droid.UI.Activities.Register
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegisterActivity : BaseActivity
    {
        /// <summary>
        /// Resolved once from the IoC container in the constructor. It serves both the registration
        /// call and the follow-up login.
        /// </summary>
        private readonly IAccountService _accountService;
        private RegisterForm _registerForm;
        /// <summary>
        /// Both consent flags come from the intent, default to false when the extra is missing, and
        /// are copied unchanged into the register model.
        /// </summary>
        private bool _hasConsentedOptional;
        private bool _hasConsentedMarketing;
        private string _unexpectedError;
        private StateButton _button;
        private string _email;
        /// <summary>
        /// A non-empty value changes the flow: the member type is forced to DirectCustomer, the
        /// link id is sent with the registration, and the user is logged in straight away instead
        /// of seeing the success screen.
        /// </summary>
        private string _linkId;

        public RegisterActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.activity_register);

            _hasConsentedOptional = Intent.GetBooleanExtra(EIntentExtra.HasOptionalConsent.ToString(), false);
            _hasConsentedMarketing = Intent.GetBooleanExtra(EIntentExtra.HasMarketingConsent.ToString(), false);
            _email = Intent.GetStringExtra(EIntentExtra.Email.ToString());
            _linkId = Intent.GetStringExtra(EIntentExtra.LinkId.ToString());

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            // Looked up once here so the background catch block and the click handler can show it
            // without reading the dictionary again.
            _unexpectedError = Dictionary.Get("AppUnexpectedErrorMessage");
            _button = FindViewById<StateButton>(Resource.Id.btn_register);
            _button.SetText(Dictionary.Get("LoginPageCreateAccountText"));

            // The form owns every input row and the submit button, and AutoMapper later maps this
            // same object to both RegisterModel and LoginModel. HideBanner is handed over as a
            // callback for the form to invoke.
            _registerForm = new RegisterForm(Dictionary, SetupEmail(), SetupPassword(), SetupFirstname(), SetupLastname(), SetupUnder16Checkbox(), _button.Button, HideBanner);
            _registerForm.SubmitButton.Click += RunIfNotBusy(RegisterClickHandler);
            BindNavBack(FinishActivityWithAnimation);
        }

        private TextInputAndError SetupEmail()
        {
            FindViewById<TextView>(Resource.Id.tvEmailLabel).Text = Dictionary.Get("EmailInputLabelText");
            var emailInput = FindViewById<EditText>(Resource.Id.tbRegisterEmail);
            emailInput.Hint = Dictionary.Get("EmailPlaceholderText");

            var emailRow = new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.tvEmailError),
                Input = emailInput
            };

            // An email passed in the intent is prefilled and the field disabled, so a user with a
            // link registers under that address only.
            if (!string.IsNullOrEmpty(_email))
            {
                emailInput.Text = _email;
                emailInput.Enabled = false;
            }
            
            return emailRow;
        }

        private CheckBoxAndError SetupUnder16Checkbox()
        {
            var checkBox = FindViewById<CheckBox>(Resource.Id.cbUnder16Declaration);
            checkBox.Text = Dictionary.Get("Over16DeclarationText");

            return new CheckBoxAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.tvUnder16DeclarationError),
                Input = checkBox
            };
        }

        private TextInputAndError SetupPassword()
        {
            FindViewById<TextView>(Resource.Id.tvPasswordLabel).Text = Dictionary.Get("PasswordInputLabelText");
            var passwordInput = FindViewById<TextInputEditText>(Resource.Id.tbRegisterPassword);
            passwordInput.Hint = Dictionary.Get("PasswordPlaceholderText");

            return new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.tvPasswordError),
                Input = passwordInput
            };

        }

        private TextInputAndError SetupFirstname()
        {
            FindViewById<TextView>(Resource.Id.tbRegisterFirstnameLabel).Text = Dictionary.Get("FirstNameLabel");
            var firstnameInput = FindViewById<EditText>(Resource.Id.tbRegisterFirstname);
            firstnameInput.Hint = Dictionary.Get("FirstNamePlaceholderText");

            return new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.tbRegisterFirstnameError),
                Input = firstnameInput
            };
        }

        private TextInputAndError SetupLastname()
        {
            FindViewById<TextView>(Resource.Id.tvSurnameLabel).Text = Dictionary.Get("SurnameLabel");
            var surnameInput = FindViewById<EditText>(Resource.Id.tbRegisterSurname);
            surnameInput.Hint = Dictionary.Get("LastNamePlaceholderText");

            return new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.tvSurnameError),
                Input = surnameInput
            };
        }

        /// <summary>
        /// Only one of the two branches runs after a successful registration, and in both the two
        /// analytics events follow. A false result covers a service failure, a caught exception and
        /// no connection alike, and all three end in the unexpected-error banner here.
        /// </summary>
        private async Task RegisterClickHandler(object sender, EventArgs e)
        {
            if (await TryRegisterUser())
            {
                if (!string.IsNullOrEmpty(_linkId))
                {
                    await Login();
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        _button.StopBusy();
                        // Finishing removes the form from the back stack, so Back from the success
                        // screen does not return to a filled-in form.
                        this.StartActivity(typeof(RegisterSuccessActivity));
                        this.Finish();
                    });
                }
                // Both events are fire-and-forget and are not awaited. The second event carries
                // the role stored in preferences, so with a link id the model was sent as
                // DirectCustomer while the event still reports the stored role.
                Task.Run(() => LogRegisterAnalyticEvent("all"));
                Task.Run(() => LogRegisterAnalyticEvent(SharedPreferencesHelper.GetString(EPreferenceKey.UserRole)));
            }
            else
            {
                ShowBannerError(_unexpectedError);
                RunOnUiThread(_button.StopBusy);
            }
        }

        /// <summary>
        /// Sends the "sign_up" event with the role under "item_variant", so one registration is
        /// counted once as "all" and once under its role.
        /// </summary>
        private void LogRegisterAnalyticEvent(string role)
        {
            Bundle bundle = new Bundle();
            bundle.PutString("item_variant", role);
            FirebaseAnalyticsInstance.LogEvent("sign_up", bundle);
        }

        /// <summary>
        /// When offline, the connection alert is shown and false is returned without calling the
        /// service. Otherwise mapping and the service call run on a thread-pool task, and every
        /// view change is routed through RunOnUiThread.
        /// </summary>
        private async Task<bool> TryRegisterUser()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                return await Task.Run(async () =>
                {
                    try
                    {
                        RunOnUiThread(_button.StartBusy);
                        var registerModel = Mapper.Map<RegisterModel>(_registerForm);
                        // The stored role is the default member type and is replaced below when a
                        // link id is present.
                        registerModel.MemberType = SharedPreferencesHelper.GetString(EPreferenceKey.UserRole);
                        registerModel.HasConsentedOptional = _hasConsentedOptional;
                        registerModel.HasConsentedMarketing = _hasConsentedMarketing;
                        if (!string.IsNullOrEmpty(_linkId))
                        {
                            registerModel.LinkId = _linkId;
                            registerModel.MemberType = EMemberType.DirectCustomer.ToString();
                        }
                        return await _accountService.RegisterAsync(LanguageHelper.GetCurrentCulture(), registerModel);
                    }
                    catch (Exception e)
                    {
                        // Any exception from mapping or the service is logged, the banner is shown
                        // and the button reset, and then the lambda falls through to return false.
                        Log.Error("Register - Unexpected error", e.ToString());
                        ShowBannerError(_unexpectedError);
                        RunOnUiThread(_button.StopBusy);
                    }
                    return false;
                });
            }
            else
            {
                ShowInternetConnectionAlert();
                return false;
            }
        }

        /// <summary>
        /// Logs in with the credentials just registered, mapping the same form to a LoginModel. On
        /// success, the username, logged-in flag and referral flag are stored, and the first
        /// profile-setup step is started with this screen finished.
        /// </summary>
        private async Task Login()
        {
            var loginResult = await _accountService.LoginAsync(LanguageHelper.GetCurrentCulture(), Mapper.Map<LoginModel>(_registerForm));

            if (!loginResult.IsError)
            {
                SharedPreferencesHelper.SetString(EPreferenceKey.Username, loginResult.ApiUsername);
                SharedPreferencesHelper.SetBool(EPreferenceKey.LoggedIn, true);
                SharedPreferencesHelper.SetBool(EPreferenceKey.Referral, true);
                var userService = IoC.Container.Resolve<IUserService>();

                try
                {
                    RunOnUiThread(_button.StopBusy);
                    var profileSetupStepsHelper = IoC.Container.Resolve<IProfileSetupStepsHelper>();
                    RunOnUiThread(() =>
                    {
                        StartActivity(profileSetupStepsHelper.GetFirstStepIntent(this));
                        Finish();
                    });
                    // This return is the only way to skip the shared failure lines at the end of
                    // the method.
                    return;
                }
                catch (Exception e)
                {
                    Log.Error("Register/Login - Unexpected error", e.ToString());
                    ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                }
            }

            // Reached when the login result reports an error or when the setup block throws. In
            // the throwing case the catch above has already shown one banner before this one.
            RunOnUiThread(_button.StopBusy);
            ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
        }
    }
}
