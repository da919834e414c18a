/*
 * Lets the user view and create an account link. The constructor reads the current link from the
 * local store, so the fragment starts with it. RefreshView later pulls from the server and passes
 * the fresh link to the fragment. A new link is created through AddLink, and the fragment reports
 * success through AddLinkSuccess, which refreshes again and shows a banner. A pending rejection
 * notice is shown as an error banner on refresh and then marked as shown.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Fragments.Settings;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Unity;

namespace DallaVik.Droid.UI.Activities.Settings
{
    [Activity(
        Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground",
        ConfigurationChanges = ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SettingsManageLinkActivity : BaseSettingsWithTitleFragmentActivity
    {
        readonly ILinkAccountService _accountLinkService;
        readonly IUserService _userService;
        LinkAccountModel _currentLink;
        ManageLinksFragment _frag;

        public SettingsManageLinkActivity()
        {
            _accountLinkService = IoC.Container.Resolve<ILinkAccountService>();
            _userService = IoC.Container.Resolve<IUserService>();
            // Read before OnCreate, so CreateFragment can pass the locally stored link, which may
            // be null, before any server pull.
            _currentLink = _accountLinkService.Get();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var title = Dictionary.Get("MyProfileLinkAccountText");
            SetUpTitleWithEmail(title, Resource.Drawable.HandshakeIcon);

            BindNavBack(FinishActivityWithAnimation);
            BindNavClose(GoBackToDashboard);

            // remove the email address at the top of the screen
            HideEmailTextView();

            // Runs on a thread-pool thread and updates _frag, the instance built in
            // CreateFragment.
            RefreshView();
        }

        protected override Fragment CreateFragment()
        {
            // The button text comes from the CreateAppointmentButtonText entry. AddLinkSuccess and
            // AddLink are the fragment's success and create callbacks.
            _frag = new ManageLinksFragment(
                _accountLinkService, 
                _userService,
                AddLinkSuccess,
                  AddLink,
                 _currentLink,
                 Dictionary.Get("CreateAppointmentButtonText"),
                false
            );

            return _frag;
        }

        /// <summary>
        /// Refreshes from the server and shows the success banner with the standard timeout, then
        /// invokes the action the fragment supplied.
        /// </summary>
        void AddLinkSuccess(Action action)
        {
            RefreshView();
            ShowBannerSuccess(Dictionary.Get("MyProfileMemberLinkCreationSuccessText"), Constants.ErrorBannerTimeout);

            action.Invoke();
        }

        void RefreshView()
        {
            Task.Run(async () =>
            {
                await _accountLinkService.PullFromServerAsync();
                _currentLink = _accountLinkService.Get();
                _frag.Update(_currentLink);

                // The rejection banner needs a non-null link with ShowRejectedNotificationMessage
                // set; SetRejectedBannerShown is then called with that link's id.
                if (_currentLink != null && _currentLink.ShowRejectedNotificationMessage)
                {
                    ShowBannerError(Dictionary.Get("MemberLinkRequestRejectedText"));
                    _accountLinkService.SetRejectedBannerShown(_currentLink.LinkId);
                }
            });
        }

        /// <summary>
        /// Passes the current culture and the fragment's request to CreateLink and returns its
        /// boolean result.
        /// </summary>
        async Task<bool> AddLink(CreateLinkRequest request)
        {
            return await _accountLinkService.CreateLink(LanguageHelper.GetCurrentCulture(), request);
        }
    }
}
