/*
 * Shows the confirmation that a registration email was sent, offers a button that launches an
 * email app, and makes the close action return to login with a fresh task.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Login;
using DallaVik.Droid.UI.CustomViews;

namespace DallaVik.Droid.UI.Activities.Register
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegisterSuccessActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.activity_register_success);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            BindNavClose(BackToLogin);

            FindViewById<TextView>(Resource.Id.tbRegisterSuccessTitle).Text = Dictionary.Get("RegistrationEmailSentTitle");
            FindViewById<TextView>(Resource.Id.tbRegisterSuccessInstruction).Text = Dictionary.Get("RegistrationEmailSentInstruction");
            StateButton button = FindViewById<StateButton>(Resource.Id.btRegisterSuccessEmailApp);
            button.SetText(Dictionary.Get("AppOpenEmailClientText"));
            button.Button.Click += delegate
            {
                // The selector intent resolves to the main activity of an app in the email
                // category. NewTask opens that app in its own task rather than on top of this
                // screen.
                Intent emailIntent = Intent.MakeMainSelectorActivity(Intent.ActionMain, Intent.CategoryAppEmail);
                emailIntent.AddFlags(ActivityFlags.NewTask);
                try
                {
                    this.StartActivity(emailIntent);
                }
                catch (ActivityNotFoundException)
                {
                    //Some users might not have an e-mail app.
                }
            };
        }

        /// <summary>
        /// Combining NewTask with ClearTask empties the current task before login starts, so Back
        /// from login cannot return to this screen or the registration flow.
        /// </summary>
        protected void BackToLogin()
        {
            var _outputIntent = new Intent(this, typeof(LoginActivity));
            _outputIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(_outputIntent);
        }
    }
}
