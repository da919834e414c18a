/*
 * Lets the user change their password from settings. OnCreateView fills the localized labels and
 * builds a ChangePasswordForm around the password input, its error text and the save button. A
 * click goes through the host activity's RunIfNotBusy wrapper to ChangePasswordHandler, which
 * checks connectivity and form validation before starting the button's busy state and running
 * ChangePassword on a background thread. ChangePassword calls the account service and, on the UI
 * thread, ends the busy state and shows a success or error banner.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Droid.UI.Models.InputModels;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class SettingsSecurityFragment : BaseFragment
    {
        private readonly IAccountService _accountService;

        private ChangePasswordForm _changePasswordForm;
        private StateButton _stateButton;
        private TextView _password;

        /// <summary>
        /// Used when no service is supplied; resolves the account service from the IoC container
        /// and chains to the injecting constructor.
        /// </summary>
        public SettingsSecurityFragment() : this(IoC.Container.Resolve<IAccountService>())
        {
        }

        public SettingsSecurityFragment(IAccountService accountService)
        {
            _accountService = accountService;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragmentSettingsSecurity, container, false);
            
            view.FindViewById<TextView>(Resource.Id.BannerTitle).Text = Dictionary.Get("MyDetailsChangePasswordTitle");
            view.FindViewById<TextView>(Resource.Id.PasswordInputLabel).Text = Dictionary.Get("PasswordInputLabelText");
            view.FindViewById<TextView>(Resource.Id.InstructionText).TextFormatted = HtmlStringHelpers.FromHtml(Dictionary.Get("MyDetailsChangePasswordInstruction"));

            _changePasswordForm = GetForm(view);

            return view;
        }

        private ChangePasswordForm GetForm(View view)
        {
            _password = view.FindViewById<TextView>(Resource.Id.PasswordInput);
            _password.Hint = Dictionary.Get("PasswordPlaceholderText");
            
            var passwordError = view.FindViewById<TextView>(Resource.Id.PasswordError);

            var passwordInputModel = new TextInputAndError(Activity)
            {
                Input = _password,
                ErrorMessage = passwordError
            };
            
            _stateButton = view.FindViewById<StateButton>(Resource.Id.ChangePasswordButton);
            _stateButton.SetText(Dictionary.Get("MeasurementInputSaveButtonText"));
            // This cast and the later ones require the host activity to be a BaseActivity.
            _stateButton.Button.Click += ((BaseActivity)Activity).RunIfNotBusy(ChangePasswordHandler);

            // The form is also given the activity's HideBanner method.
            return new ChangePasswordForm(Dictionary, passwordInputModel, _stateButton.Button, ((BaseActivity)Activity).HideBanner);
        }

        private Task ChangePasswordHandler(object sender, System.EventArgs e)
        {
            // Focus is cleared before anything else, including when the device is offline.
            _password.ClearFocus();

            // Offline, the connection alert is shown; offline or invalid, a completed task is
            // returned and the busy state is never started.
            if (CrossConnectivity.Current.IsConnected)
            {
                if (_changePasswordForm.Validate())
                {
                    _stateButton.StartBusy();
                    // The busy state starts on the UI thread before the work is queued;
                    // ChangePassword stops it on both its success and failure paths.
                    return Task.Run(ChangePassword);
                }
            }
            else
            {
                ((BaseActivity)Activity).ShowInternetConnectionAlert();
            }

            return Task.FromResult(0);
        }

        private async Task ChangePassword()
        {
            try
            {
                // The field's value is converted with ToString before it is sent.
                var success = await _accountService.ChangePassword(_changePasswordForm.PasswordField.GetValue().ToString());

                Activity.RunOnUiThread(() =>
                {
                    _stateButton.StopBusy();
                    
                    // Success clears the password box and shows the success banner; a false result
                    // shows the error banner instead.
                    if (success)
                    {
                        ((EditText)_changePasswordForm.PasswordField.Input).Text = string.Empty;
                        
                        ((BaseActivity)Activity).ShowBannerSuccess(Dictionary.Get("MyProfileDetailsUpdatedMsg"), Constants.ErrorBannerTimeout);
                    }
                    else
                    {
                        ((BaseActivity)Activity).ShowBannerError(Dictionary.Get("MyProfileDetailsUpdatedError"), Constants.ErrorBannerTimeout);
                    }
                });
            }
            catch
            {
                // An exception from the service call ends the busy state and shows the same error
                // banner as a false result, so a failed call does not leave the button busy.
                Activity.RunOnUiThread(() =>
                {
                    _stateButton.StopBusy();
                    
                    ((BaseActivity)Activity).ShowBannerError(Dictionary.Get("MyProfileDetailsUpdatedError"), Constants.ErrorBannerTimeout);
                });
            }
        }
    }
}
