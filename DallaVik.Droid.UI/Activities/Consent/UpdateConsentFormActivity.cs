/*
 * Lets an existing user accept updated terms. The constructor loads the current user, the fragment
 * is built with that user in update mode, and ConsentSuccess saves the choices locally before
 * accepting the latest terms on the server. Leaving by the close button or by back goes through
 * RedirectToLogin instead of a normal finish.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Views;
using DallaVik.Business;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Login;
using DallaVik.Droid.UI.Fragments.Consent;
using DallaVik.Droid.UI.Models.Forms;
using Unity;

namespace DallaVik.Droid.UI.Activities.Consent
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class UpdateConsentFormActivity : BaseTitleFragmentActivity
    {
        private readonly IUserService _userService;
        private readonly IAccountService _accountService;
        private readonly UserModel _currentUser;

        public UpdateConsentFormActivity()
        {
            _userService = IoC.Container.Resolve<IUserService>();
            _accountService = IoC.Container.Resolve<IAccountService>();
            // This is read once, at construction. The same instance is edited and saved in
            // ConsentSuccess.
            _currentUser = _userService.GetCurrentUser();
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpTitle(Dictionary.Get("ConsentPageTitle"));

            BindNavClose(RedirectToLogin);
        }

        protected override Fragment CreateFragment()
        {
            return new ConsentFormFragment(ConsentSuccess, _currentUser, true);
        }

        public override void OnBackPressed()
        {
            RedirectToLogin();
        }

        public void ConsentSuccess(bool optionalConsent, bool marketingConsent)
        {
            // The local user is changed and saved before the server call, so the stored choices
            // change even if accepting the terms fails.
            _currentUser.HasOptionalConsented = optionalConsent;
            _currentUser.EmailMarketingSubscribed = marketingConsent;

            _userService.UpdateUser(_currentUser);

            // Server work runs off the UI thread. Finish is marshalled back with RunOnUiThread,
            // and only after both a successful accept and a sync.
            Task.Run(async () =>
            {
                if (await _accountService.AcceptLatestTerms(LanguageHelper.GetCurrentCulture(), marketingConsent))
                {
                    await _userService.SyncAsync(LanguageHelper.GetCurrentCulture());
                    RunOnUiThread(Finish);
                }
                else
                {
                    // On a false result the screen stays open and an error banner is shown.
                    ShowUnexpectedErrorBanner();
                }
            });
        }
	}
}
