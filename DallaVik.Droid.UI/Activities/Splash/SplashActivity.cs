/*
 * Launcher and deep-link entry point. The intent filters accept VIEW links over the secure scheme
 * on several hosts taken from string resources. OnCreate copies the non-empty linkid, email and
 * action query parameters from the incoming URI into an intent for LaunchActivity, starts it and
 * finishes. Verify and forgotten-password links are handed to the default browser instead, and
 * LaunchActivity is not started for them.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using DallaVik.Business.Constants;
using DallaVik.Droid.App.Enums;

namespace DallaVik.Droid.UI.Activities.Splash
{
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataHost = "@string/deeplink_livehost_app",
        DataScheme = "@string/deeplink_scheme_secure")]
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataHost = "@string/deeplink_devhost_app",
        DataScheme = "@string/deeplink_scheme_secure")]
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataHost = "@string/deeplink_staginghost_app",
        DataScheme = "@string/deeplink_scheme_secure")]
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataHost = "@string/deeplink_mmcstaging_app",
        DataScheme = "@string/deeplink_scheme_secure")]
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataHost = "@string/deeplink_mmcstaging",
        DataScheme = "@string/deeplink_scheme_secure")]
    [Activity(
        Label = "@string/app_name",
        MainLauncher = true,
        Icon = "@mipmap/ic_launcher",
        Theme = "@style/SplashTheme",
        ConfigurationChanges = ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : AppCompatActivity
    {
        // Cleared only when the action is a verify or forgotten-password link.
        private bool _shouldStartActivity = true;
        private const string LinkQueryParameter = "linkid";
        private const string EmailQueryParameter = "email";
        private const string ActionQueryParameter = "action";
        private Intent _intent;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _intent = new Intent(this, typeof(LaunchActivity));
            // A plain launcher start carries no data URI, so LaunchActivity is started without
            // extras.
            if (Intent.DataString != null)
            {
                GetLinkIdFromQueryString();
                GetEmailFromQueryString();
                GetActionFromQueryString();
            }

            if (_shouldStartActivity)
            {
                StartActivity(_intent);
            }

            // The splash always finishes, so it never stays in the back stack.
            Finish();
        }

        private void GetLinkIdFromQueryString()
        {
            // A missing or empty parameter is skipped, so LaunchActivity then reads null for that
            // extra.
            var linkId = Intent.Data.GetQueryParameter(LinkQueryParameter);
            if (!string.IsNullOrEmpty(linkId))
            {
                _intent.PutExtra(EIntentExtra.LinkId.ToString(), linkId);
            }
        }

        private void GetEmailFromQueryString()
        {
            var email = Intent.Data.GetQueryParameter(EmailQueryParameter);
            if (!string.IsNullOrEmpty(email))
            {
                _intent.PutExtra(EIntentExtra.Email.ToString(), email);
            }
        }

        private void GetActionFromQueryString()
        {
            var action = Intent.Data.GetQueryParameter(ActionQueryParameter);
            if (!string.IsNullOrEmpty(action))
            {
                // These two actions open the same URI in the default browser rather than routing
                // inside the app.
                if (action == Constants.DeepLinkVerifyQueryString ||
                    action == Constants.DeepLinkForgottenPasswordQueryString)
                {
                    _shouldStartActivity = false;
                    // The browser's main activity is selected, and the original link is set as its
                    // data so the page opens there.
                    var intent = Intent.MakeMainSelectorActivity(Intent.ActionMain, Intent.CategoryAppBrowser);
                    intent.SetData(Intent.Data);
                    StartActivity(intent);
                }
                else
                {
                    // Any other action is passed on, and LaunchActivity compares it with the
                    // register and link constants.
                    _intent.PutExtra(EIntentExtra.Action.ToString(), action);
                }
            }
        }
    }
}
