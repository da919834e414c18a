/*
 * Base for signed-in screens. On each resume while the LoggedIn preference is true, it registers a
 * local broadcast receiver for the logout action and checks on a background task whether the
 * latest terms are accepted. If they are not, it opens the update consent screen. The receiver is
 * unregistered in OnPause. RedirectToLogin clears the task, starts the login screen, sets LoggedIn
 * to false and calls the server logout in the background without waiting.
 */
using Android.Content;
using Android.Support.V4.Content;
using DallaVik.Droid.App.BroadcastReceivers;
using DallaVik.Droid.UI.Activities.Consent;
using DallaVik.Droid.UI.Activities.Content;
using DallaVik.Droid.UI.Activities.Login;
using DallaVik.Business.Interfaces;
using DallaVik.Business.DependencyResolution;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using System.Threading.Tasks;
using Unity;

namespace DallaVik.Droid.UI.Activities.Base
{
    public abstract class BaseAuthenticatedActivity : BaseActivity
    {
        private bool _isLoggingOut = false;
        protected readonly IAccountService NorralinAccountService;
        private AuthenticationBroadcastReceiver _authenticationBroadcastReceiver;

        protected BaseAuthenticatedActivity() : base()
        {
            NorralinAccountService = IoC.Container.Resolve<IAccountService>();
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // Created before base.OnCreate. A logout broadcast calls the parameterless
            // RedirectToLogin.
            _authenticationBroadcastReceiver = new AuthenticationBroadcastReceiver(RedirectToLogin);
            base.OnCreate(savedInstanceState);
        }

        protected override void OnResume()
        {
            if (SharedPreferencesHelper.GetBool(EPreferenceKey.LoggedIn))
            {
                LocalBroadcastManager.GetInstance(this).RegisterReceiver(_authenticationBroadcastReceiver, new IntentFilter(DallaVik.Droid.App.Constants.IntentActions.Logout));

                //Triggered here as want to ensure the user is logged in first before consent form is checked.
                Task.Run(() =>
                {
                    CheckUpdatedConsent();
                });
            }

            base.OnResume();
        }

        private async void CheckUpdatedConsent()
        {
            // The consent screens and GridContentPageActivity are left out, so opening the consent
            // form does not start the check again. The new activity is started on the UI thread
            // because this runs on a pool thread.
            if (this.GetType() != typeof(UpdateConsentFormActivity) && 
                this.GetType() != typeof(ConsentFormActivity) &&
                this.GetType() != typeof(GridContentPageActivity))
            {
                var consentAccepted = await NorralinAccountService.HasAcceptedLatestTerms(LanguageHelper.GetCurrentCulture());
                if (!consentAccepted)
                {
                    RunOnUiThread(() =>
                    {
                        StartActivity(typeof(UpdateConsentFormActivity));
                    });
                }
            }
        }

        protected override void OnPause()
        {
            LocalBroadcastManager.GetInstance(this).UnregisterReceiver(_authenticationBroadcastReceiver);
            base.OnPause();
        }

        public void RedirectToLogin()
        {
            RedirectToLogin(string.Empty);
        }

        /// <summary>
        /// The _isLoggingOut flag is reset at the end of this synchronous method, so it only stops
        /// calls made while the method itself runs. ClearTask together with NewTask removes the
        /// existing activities from the task before login opens.
        /// </summary>
        public void RedirectToLogin(string loginActivityError)
        {
            if (!_isLoggingOut && !this.IsFinishing && !this.IsDestroyed)
            {
                _isLoggingOut = true;
                var intent = new Intent(this, typeof(LoginActivity));
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                if (!string.IsNullOrEmpty(loginActivityError))
                {
                    intent.PutExtra(EIntentExtra.LoginActivityError.ToString(), loginActivityError);
                }
                // Runs without being awaited. The Username preference is sent as the logout token,
                // and only a successful logout clears it and initialises the Android IoC setup
                // again. LoggedIn is cleared and login started right away, whatever the logout
                // result.
                Task.Run(async () =>
                {
                    var authToken = SharedPreferencesHelper.GetString(EPreferenceKey.Username);
                    if (await NorralinAccountService.LogoutAsync(authToken))
                    {
                        SharedPreferencesHelper.SetString(EPreferenceKey.Username, string.Empty);
                        UI.DependencyResolution.AndroidIoC.Initialize();
                    }
                });
                SharedPreferencesHelper.SetBool(EPreferenceKey.LoggedIn, false);
                StartActivity(intent);
                Finish();
                _isLoggingOut = false;
            }
        }
    }
}
