/*
 * Signs a user in from an email and password form, then sends them to the next screen. OnCreate
 * reads deep-link extras from the launching intent. SetupUI sets the localized texts, builds the
 * LoginForm and wires the submit button, the keyboard Done action on the password field and two
 * navigation links. Both login triggers go through Login, which calls TryLoginUser for the
 * connectivity check, form validation and the account service call. Only after a successful login
 * does it ask the user service whether setup is complete, and that answer picks the link-account
 * screen, the dashboard or the first profile setup step before this activity finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AutoMapper;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Activities.ForgottenPassword;
using DallaVik.Droid.UI.Activities.LinkAccount;
using DallaVik.Droid.UI.Activities.Register;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Helpers;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Droid.UI.Models.InputModels;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Activities.Login
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ConfigurationChanges = ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity
    {
        /// <summary>
        /// Resolved once in the constructor from the IoC container; only TryLoginUser uses it, for
        /// the login call.
        /// </summary>
        private readonly IAccountService _accountService;
        private LoginForm _loginForm;
        private StateButton _stateButton;
        private TextView _forgottenPassword;
        private TextView _register;
        private string _invalidCredentialError;
        private string _unexpectedError;
        /// <summary>
        /// The three deep-link values are copied from intent extras in OnCreate. In Login, _action
        /// decides whether a successful login goes on to account linking, and _linkId is passed
        /// along when it does.
        /// </summary>
        private string _linkId;
        private string _email;
        private string _action;

        public LoginActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout is set first because SetupUI looks up its views with FindViewById, which
            // finds nothing until a content view exists.
            SetContentView(Resource.Layout.LoginLayout);

            base.OnCreate(savedInstanceState);

            _linkId = Intent.GetStringExtra(EIntentExtra.LinkId.ToString());
            _email = Intent.GetStringExtra(EIntentExtra.Email.ToString());
            _action = Intent.GetStringExtra(EIntentExtra.Action.ToString());

            // Text sent under the LoginActivityError extra is shown as a success banner; when the
            // extra is missing or empty, nothing is shown.
            var successBanner = Intent.GetStringExtra(EIntentExtra.LoginActivityError.ToString());
            if (!string.IsNullOrEmpty(successBanner))
            {
                ShowBannerSuccess(successBanner);
            }
        }

        protected override void SetupUI()
        {
            _forgottenPassword = FindViewById<TextView>(Resource.Id.loginActivity_forgottenPasswordLabel);
            _register = FindViewById<TextView>(Resource.Id.loginActivity_registerLabel);

            var emailInput = FindViewById<EditText>(Resource.Id.loginActivity_emailInput);
            emailInput.Hint = Dictionary.Get("EmailPlaceholderText");

            var emailInputField = new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.loginActivity_emailErrorMessageText),
                Input = emailInput
            };

            var passwordInput =
                FindViewById<TextInputEditText>(Resource.Id.loginActivity_passwordInput);
            passwordInput.Hint = Dictionary.Get("PasswordPlaceholderText");

            var passwordField = new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.loginActivity_passwordErrorMessageLabel),
                Input = passwordInput
            };

            _stateButton = FindViewById<StateButton>(Resource.Id.loginActivity_loginButton);
            var button = _stateButton.Button;

            // The form holds both input fields and the submit button. HideBanner is passed to it
            // as a callback, and TryLoginUser later maps the form into a LoginModel.
            _loginForm = new LoginForm(Dictionary, emailInputField, passwordField, button, HideBanner);

            _stateButton.SetText(Dictionary.Get("LoginButtonText"));

            FindViewById<TextView>(Resource.Id.loginActivity_emailLabel).Text = Dictionary.Get("EmailInputLabelText");
            FindViewById<TextView>(Resource.Id.loginActivity_passwortLabel).Text =
                Dictionary.Get("PasswordInputLabelText");

            _invalidCredentialError = Dictionary.Get("InvalidUserDetails");
            // Banner text that TryLoginUser shows when the login call throws.
            _unexpectedError = Dictionary.Get("AppUnexpectedErrorMessage");

            FindViewById<TextView>(Resource.Id.loginActivity_alreadyRegisteredLabel).Text =
                Dictionary.Get("HeaderLoginLinkText");

            _forgottenPassword.Text = Dictionary.Get("LoginPageForgottenPasswordText");
            _register.Text = Dictionary.Get("LoginPageCreateAccountText");

            passwordInput.EditorAction += PasswordEditorActionHandler;
            // Each click handler is wrapped by RunIfNotBusy from the base activity, so login,
            // register and forgotten-password taps share one busy guard.
            _loginForm.SubmitButton.Click += RunIfNotBusy(Login);
            _register.Click += RunIfNotBusy(StartRoleActivity);
            _forgottenPassword.Click += RunIfNotBusy(StartForgottenPasswordActivity);

            SetUpTermsAndConditionsLinks();
        }

        private Task StartRoleActivity(object sender, EventArgs e)
        {
            StartActivity(typeof(ChooseRoleActivity));
            return Task.CompletedTask;
        }

        private Task StartForgottenPasswordActivity(object sender, EventArgs e)
        {
            StartActivity(typeof(ForgottenPasswordActivity));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Lets the keyboard Done action on the password field submit the form. It checks IsBusy
        /// itself and sets it around the awaited Login, so a second Done during a login is ignored.
        /// </summary>
        private void PasswordEditorActionHandler(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done && !IsBusy)
            {
                RunOnUiThread(async () =>
                {
                    IsBusy = true;
                    await Login(sender, e);
                    IsBusy = false;
                });
            }
            // Left unconsumed so the system's default handling of the editor action still runs
            // after the login starts.
            e.Handled = false;
        }

        /// <summary>
        /// Runs the next-screen choice only after TryLoginUser returns true, and does so on a
        /// thread-pool thread. A user with completed setup goes to LinkAccountActivity when _action
        /// equals the deep-link constant, and otherwise to the dashboard flagged as coming from
        /// login. A user without completed setup goes to the intent returned by the profile setup
        /// step helper.
        /// </summary>
        private async Task Login(object sender, EventArgs e)
        {
            if (await TryLoginUser())
            {
                await Task.Run(async () =>
                {
                    var userService = IoC.Container.Resolve<IUserService>();
                    try
                    {

                        if (await userService.HasCompletedSetup())
                        {
                            if (_action == Constants.DeepLinkLinkQueryString)
                            {
                                var intent = new Intent(this, typeof(LinkAccountActivity));
                                intent.PutExtra(EIntentExtra.LinkId.ToString(), _linkId);
                                StartActivity(intent);
                            }
                            else
                            {
                                var intent = new Intent(this, typeof(DashboardActivity));
                                intent.PutExtra(EIntentExtra.CameFromLogin.ToString(), true);
                                StartActivity(intent);
                            }
                        }
                        else
                        {
                            var stepHelper = IoC.Container.Resolve<IProfileSetupStepsHelper>();
                            StartActivity(stepHelper.GetFirstStepIntent(this));
                        }
                        // Finish is reached only after a next activity has been started. If
                        // HasCompletedSetup or the navigation throws, the catch shows the
                        // unexpected-error banner and the login screen stays open.
                        Finish();
                    }
                    catch (Exception)
                    {
                        ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                    }
                });
            }
        }

        /// <summary>
        /// Returns true only when the device is online, the form validates and LoginAsync reports
        /// no error. Because &amp;&amp; short-circuits, an invalid form returns false without
        /// starting the background task or the button's busy state.
        /// </summary>
        private async Task<bool> TryLoginUser()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                ShowInternetConnectionAlert();
                return false;
            }

            return _loginForm.Validate() && await Task.Run(async () =>
               {
                   try
                   {
                       // The busy state is started through RunOnUiThread because this code runs
                       // inside Task.Run.
                       RunOnUiThread(_stateButton.StartBusy);

                       var result = await _accountService.LoginAsync(
                                     LanguageHelper.GetCurrentCulture(),
                                     Mapper.Map<LoginModel>(_loginForm));

                       // On success the API username and a logged-in flag are saved to shared
                       // preferences. The button is not stopped here, since Login moves on to
                       // another screen.
                       if (!result.IsError)
                       {
                           SharedPreferencesHelper.SetString(EPreferenceKey.Username, result.ApiUsername);
                           SharedPreferencesHelper.SetBool(EPreferenceKey.LoggedIn, true);
                           return true;
                       }

                       // An error result shows the service's own message and re-enables the
                       // button, then falls through to return false.
                       RunOnUiThread(() =>
                       {
                           ShowBannerError(result.ErrorMessage);
                           _stateButton.StopBusy();
                       });
                   }
                   catch (Exception exception)
                   {
                       // An exception is logged, shown with the timed generic error banner, and
                       // sent to Crashlytics wrapped as a Java Throwable that holds the exception
                       // text.
                       Log.Error("Login - Unexpected error", exception.ToString());

                       RunOnUiThread(() =>
                       {
                           ShowBannerError(_unexpectedError, Constants.ErrorBannerTimeout);
                           _stateButton.StopBusy();
                       });

                       Crashlytics.Crashlytics.LogException(new Java.Lang.Throwable(exception.ToString()));
                   }

                   return false;
               });
        }
    }
}
