/*
 * Collects an email address and asks the account service to send a password-reset email. SetupUI
 * labels the views from the localised dictionary and wraps the email input and its error label
 * into a form object. It wires both the submit button and the keyboard Done action to
 * TrySendEmail. Sending checks connectivity, validates the form, and then posts the mapped model
 * with the current culture on a background task. On success it opens the confirmation screen and
 * closes itself; otherwise it shows an error banner or alert.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Widget;
using AutoMapper;
using Com.Google.Android.Flexbox;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Droid.UI.Models.InputModels;
using DallaVik.Droid.UI.CustomViews;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Activities.ForgottenPassword
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class ForgottenPasswordActivity : BaseActivity
    {
        private readonly IAccountService _accountService;
        
        private ForgottenPasswordForm _forgottenPasswordForm;
        public ForgottenPasswordActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout is set before base.OnCreate so that the views can be found by the time
            // SetupUI looks them up.
            SetContentView(Resource.Layout.forgotten_password_activity);
            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            FindViewById<TextView>(Resource.Id.tv_forgottenpassword_title).Text = Dictionary.Get("LoginPageForgottenPasswordText");
            FindViewById<TextView>(Resource.Id.tv_forgottenpassword_email_label).Text = Dictionary.Get("EmailInputLabelText");

            var emailInput = FindViewById<EditText>(Resource.Id.et_forgottenpassword_email);
            emailInput.Hint = Dictionary.Get("EmailPlaceholderText");
            emailInput.EditorAction += OnEditorAction;

            var emailField = new TextInputAndError(this)
            {
                ErrorMessage = FindViewById<TextView>(Resource.Id.tv_forgottenpassword_email_error),
                Input = emailInput
            };

            var button = FindViewById<StateButton>(Resource.Id.btn_forgottenpassword);
            button.SetText(Dictionary.Get("ProfileSetupContinueButtonText"));

            // The form receives the dictionary, the email field, the inner button and HideBanner
            // as a callback, and SubmitButton is read back from it below.
            _forgottenPasswordForm = new ForgottenPasswordForm(Dictionary, emailField, button.Button, HideBanner);
            _forgottenPasswordForm.SubmitButton.Click += TrySendEmail;
            BindNavBack(FinishActivityWithAnimation);
        }

        /// <summary>
        /// Shared by the button click and the Done key, so both paths get the same connectivity and
        /// validation checks.
        /// </summary>
        private void TrySendEmail(object sender,
            EventArgs e)
        {
            // When offline, the user sees an alert and the form is not validated or sent.
            if (!CrossConnectivity.Current.IsConnected)
            {
                ShowInternetConnectionAlert();
                return;
            }

            if (_forgottenPasswordForm.Validate(false))
            {
                Task.Run(async () =>
                {
                    try
                    {
                        // A false result means the service did not accept the request and shows a
                        // banner; a thrown exception shows an alert instead.
                        if (!await _accountService.SendForgottenPasswordEmailAsync(LanguageHelper.GetCurrentCulture(), Mapper.Map<ForgottenPasswordModel>(_forgottenPasswordForm)))
                        {
                            ShowUnexpectedErrorBanner();
                            return;
                        }
                        // Starting the next screen needs the UI thread; Finish removes this
                        // screen, so back does not return to the form.
                        RunOnUiThread(() =>
                        {
                            StartActivity(typeof(ForgottenPasswordSuccessActivity));
                            Finish();
                        });
                    }
                    catch (Exception ex)
                    {
                        ShowUnexpectedErrorAlert(ex);
                    }
                });
            }
        }

        void OnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Submits only for the Done action, and only when the base class reports it is not
            // busy.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done && !IsBusy)
            {
                TrySendEmail(sender, e);
            }
            // Leaving the event unhandled lets the default editor action handling run as well.
            e.Handled = false;
        }
    }
}
