/*
 * Hosts the role-selection step of registration by showing a ChooseRoleFragment, which gets the
 * preferences helper and a callback to move on. When the fragment invokes the callback, the
 * consent form opens.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.App;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Consent;
using DallaVik.Droid.UI.Activities.Login;
using DallaVik.Droid.UI.Fragments;
using DallaVik.Droid.UI.Fragments.Register;

namespace DallaVik.Droid.UI.Activities.Register
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(LoginActivity))]
    public class ChooseRoleActivity : BaseTitleFragmentActivity
    {
        protected override Android.Support.V4.App.Fragment CreateFragment()
        {
            return new ChooseRoleFragment(NextActivity, SharedPreferencesHelper);
        }

        /// <summary>
        /// Passed to the fragment as its continuation and not called here. The consent form is
        /// started on top of this screen without finishing it, so Back returns to role selection.
        /// </summary>
        private void NextActivity()
        {
            var intent = new Intent(this, typeof(ConsentFormActivity));
            StartActivity(intent);
        }
    }
}
