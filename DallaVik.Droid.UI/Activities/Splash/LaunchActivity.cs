/*
 * Routes the app at start-up after the splash screen. It reads deep-link extras, and on each
 * resume it initialises crash reporting and checks the stored logged-in flag on a background task.
 * A logged-in user gets per-user container setup and the localised dictionary, then goes to
 * account linking, the dashboard or the first profile-setup step, depending on setup state and the
 * action. A logged-out user goes to login, either through the consent/registration screen or
 * carrying link data. GetDictionary decides whether the dictionary must download before moving on
 * or can refresh in the background.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Consent;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Activities.LinkAccount;
using DallaVik.Droid.UI.Activities.Login;
using DallaVik.Droid.UI.DependencyResolution;
using DallaVik.Droid.UI.Interfaces;
using Unity;

namespace DallaVik.Droid.UI.Activities.Splash
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class LaunchActivity : BaseActivity
    {
        private string _linkId;
        private string _email;
        private string _action;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.launch_layout);
            base.OnCreate(savedInstanceState);
            // Each of these three extras is null when the app was not opened through a deep link.
            _linkId = Intent.GetStringExtra(EIntentExtra.LinkId.ToString());
            _email = Intent.GetStringExtra(EIntentExtra.Email.ToString());
            _action = Intent.GetStringExtra(EIntentExtra.Action.ToString());
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            // Crash reporting is initialised on every resume, before any routing work begins.
            Fabric.Fabric.With (this, new Crashlytics.Crashlytics ());
            Crashlytics.Crashlytics.HandleManagedExceptions(true);

            Task.Run(async () =>
            {
                var loggedIn = SharedPreferencesHelper.GetBool(EPreferenceKey.LoggedIn);
                if (loggedIn)
                {
                    // The container is set up for the stored username first, so the user service
                    // resolved next comes after that setup.
                    AndroidIoC.InitializeForUser(SharedPreferencesHelper.GetString(EPreferenceKey.Username));
                    var userService = IoC.Container.Resolve<IUserService>();
                    // The result is ignored here, so a logged-in user continues even if the
                    // dictionary download fails.
                    await GetDictionary(loggedIn);

                    try
                    {
                        if (await userService.HasCompletedSetup())
                        {
                            // A link deep link is only honoured once profile setup is complete;
                            // otherwise the setup flow takes priority.
                            if (_action == Constants.DeepLinkLinkQueryString)
                            {
                                var linkAccountIntent = new Intent(this, typeof(LinkAccountActivity));
                                linkAccountIntent.PutExtra(EIntentExtra.LinkId.ToString(), _linkId);
                                StartActivity(linkAccountIntent);
                            }
                            else
                            {
                                StartActivity(typeof(DashboardActivity));
                            }
                        }
                        else
                        {
                            var profileSetupStepsHelper = IoC.Container.Resolve<IProfileSetupStepsHelper>();
                            StartActivity(profileSetupStepsHelper.GetFirstStepIntent(this));
                        }

                        // Finish runs only after a route has started; if an exception occurs, the
                        // screen stays open with a banner.
                        Finish();
                    }
                    catch (Exception)
                    {
                        ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                    }
                    
                }
                else
                {
                    // Logged-out routing waits for the dictionary and proceeds only if it was
                    // obtained.
                    Task.Run(async () =>
                    {
                        if (await GetDictionary(loggedIn))
                        {
                            // For a register link, the back stack is built as login then consent,
                            // so pressing back from the consent form lands on login.
                            if (_action == Constants.DeepLinkRegisterQueryString)
                            {
                                var loginIntent = new Intent(this, typeof(LoginActivity));
                                var registerIntent =
                                    new Intent(this, typeof(ConsentFormActivity));
                                registerIntent.PutExtra(EIntentExtra.Email.ToString(), _email);
                                registerIntent.PutExtra(EIntentExtra.LinkId.ToString(), _linkId);

                                Android.App.TaskStackBuilder taskStackBuilder = Android.App.TaskStackBuilder.Create(
                                    this);
                                taskStackBuilder.AddNextIntent(loginIntent);
                                taskStackBuilder.AddNextIntent(registerIntent);
                                // Request code 1 with OneShot makes the pending intent usable for
                                // a single send.
                                var resultPendingIntent =
                                    taskStackBuilder.GetPendingIntent(1, PendingIntentFlags.OneShot);

                                RunOnUiThread(() =>
                                {
                                    resultPendingIntent.Send();
                                    Finish();
                                });
                            }
                            else
                            {
                                var loginIntent = new Intent(this, typeof(LoginActivity));

                                // Link data is forwarded to login only for the link action; any
                                // other action opens a plain login screen.
                                if (_action == Constants.DeepLinkLinkQueryString)
                                {
                                    loginIntent.PutExtra(EIntentExtra.Action.ToString(), _action);
                                    loginIntent.PutExtra(EIntentExtra.Email.ToString(), _email);
                                    loginIntent.PutExtra(EIntentExtra.LinkId.ToString(), _linkId);
                                }
                                RunOnUiThread(() =>
                                {
                                    StartActivity(loginIntent);
                                    Finish();
                                });
                            }
                        }
                        else
                        {
                            // With no dictionary available, an alert is shown and the activity
                            // closes when it is dismissed.
                            ShowUnexpectedErrorAlert(null, Finish);
                        }
                    });
                }
            });
        }

        protected override void SetupUI()
        {
        }

        /// <summary>
        /// Three cases: if the dictionary has never been downloaded, wait for the download and
        /// return its result. If the stored culture differs from the device (e.g. stored "en",
        /// device "de"), show the downloading label when the device culture is set, sync first if
        /// logged in, then wait for the download. Otherwise start a background refresh and return
        /// true at once.
        /// </summary>
        protected async Task<bool> GetDictionary(bool loggedIn)
        {
            var currentCulture = LanguageHelper.GetCurrentCulture();
            var dictionaryCulture = SharedPreferencesHelper.GetString(EPreferenceKey.DictionaryCulture);
            if (!Dictionary.HasAlreadyDownloaded())
            {
                return await DownloadDictionary(dictionaryCulture, currentCulture);
            }

            if (dictionaryCulture != currentCulture)
            {
                if (!string.IsNullOrEmpty(currentCulture))
                {
                    RunOnUiThread(() =>
                    {
                        FindViewById<TextView>(Resource.Id.tv_download_dictionary).Visibility = ViewStates.Visible;
                    });
                }

                if (loggedIn)
                {
                    await IoC.Container.Resolve<ISyncService>().ForegroundSync(currentCulture);
                }

                return await DownloadDictionary(dictionaryCulture, currentCulture);
            }
            else
            {
                Task.Run(() => DownloadDictionary(dictionaryCulture, currentCulture));
                return true;
            }
        }

        /// <summary>
        /// The stored culture is updated only after a successful download, so after a failure the
        /// next call still sees the cultures as different.
        /// </summary>
        private async Task<bool> DownloadDictionary(string dictionaryCulture, string currentCulture)
        {
            var downloaded = await Dictionary.DownloadAndSaveAsync(dictionaryCulture, currentCulture, true);
            if (downloaded)
            {
                SharedPreferencesHelper.SetString(EPreferenceKey.DictionaryCulture, currentCulture);
            }
            return downloaded;
        }
    }
}
