/*
 * Confirmation screen shown after a reset email is requested: it shows a localised title and
 * instruction, and a button that tries to open the device's email app.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Activities.Base;

namespace DallaVik.Droid.UI.Activities.ForgottenPassword
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class ForgottenPasswordSuccessActivity: BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.forgotten_password_success_activity);
            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            FindViewById<TextView>(Resource.Id.tv_success_title).Text = Dictionary.Get("RegistrationEmailSentTitle");
            FindViewById<TextView>(Resource.Id.tv_success_subtitle).Text = Dictionary.Get("ForgottenPasswordEmailSentInstruction");
            var button = FindViewById<StateButton>(Resource.Id.btn_success);
            button.SetText(Dictionary.Get("AppOpenEmailClientText"));
            button.Button.Click += OnGoToEmailButtonClicked;
        }

        void OnGoToEmailButtonClicked(object sender, EventArgs e)
        {

                // This builds a launch intent for the main activity of the default email app, and
                // NewTask starts that app in its own task.
                Intent intent = Intent.MakeMainSelectorActivity(Intent.ActionMain, Intent.CategoryAppEmail);
                intent.AddFlags(ActivityFlags.NewTask);
                // With no matching app, StartActivity throws; catching the exception keeps this
                // screen open, and the tap has no effect.
                try
                {
                    StartActivity(intent);
                }
                catch (ActivityNotFoundException)
                {
                    //Some users might not have an e-mail app.
                }

        }

    }
}
