/*
 * Runs the consent step before registration. CreateFragment stores the email and link id from the
 * launching intent, then builds a consent fragment that reports the two consent choices back
 * through NextActivity. NextActivity forwards those choices, plus the stored email and link id, to
 * the registration screen. Because of this, CreateFragment must run before the callback fires.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Views;
using DallaVik.Business;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Register;
using DallaVik.Droid.UI.Fragments.Consent;
using Unity;
using DallaVik.Droid.UI.Activities.Login;

namespace DallaVik.Droid.UI.Activities.Consent
{
    [Activity(ParentActivity=typeof(ChooseRoleActivity), Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConsentFormActivity : BaseTitleFragmentActivity
    {
        private readonly IAccountService _accountService;
        private string _memberType;
        private string _email;
        private string _linkId;

        public ConsentFormActivity()
        {
            _accountService = IoC.Container.Resolve<IAccountService>();
        }

        protected override Fragment CreateFragment()
        {
            // Either extra may be absent, which gives null. Null is stored and later passed on to
            // the registration screen as is.
            _email = Intent.GetStringExtra(EIntentExtra.Email.ToString());
            _linkId = Intent.GetStringExtra(EIntentExtra.LinkId.ToString());
            // No user is supplied and the last argument is false. The update flow differs: it
            // passes the current user and true.
            return new ConsentFormFragment(NextActivity, null, false);
        }

        /// <summary>
        /// The fragment calls this once the user submits consent. The two flags go out as boolean
        /// extras, alongside the email and link id captured in CreateFragment.
        /// </summary>
        private void NextActivity(bool optionalConsent, bool marketingConsent)
        {
            var intent = new Android.Content.Intent(this, typeof(RegisterActivity));
            intent.PutExtra(EIntentExtra.HasOptionalConsent.ToString(), optionalConsent);
            intent.PutExtra(EIntentExtra.HasMarketingConsent.ToString(), marketingConsent);
            intent.PutExtra(EIntentExtra.Email.ToString(), _email);
            intent.PutExtra(EIntentExtra.LinkId.ToString(), _linkId);
            StartActivity(intent);
        }
    }
}
