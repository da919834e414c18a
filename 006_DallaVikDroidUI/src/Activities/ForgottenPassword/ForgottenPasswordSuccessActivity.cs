using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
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

        void OnGoToEmailButtonClicked(object sender, EventArgs e)
        {

                Intent intent = Intent.MakeMainSelectorActivity(Intent.ActionMain, Intent.CategoryAppEmail);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);

        }

    }
}
