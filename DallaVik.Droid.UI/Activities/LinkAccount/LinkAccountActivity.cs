/*
 * Asks the signed-in user to approve or decline an account link. OnCreate refreshes link data from
 * the server in the background. Then, on the UI thread, it either shows the form with the other
 * party's email, or shows an error and points the close button at the dashboard. The fragment
 * calls back into DontLinkHandler, LinkHandler and StartNextActivity, and the first two use the
 * link loaded here.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using DallaVik.Business;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Fragments.Settings;
using DallaVik.Droid.UI.Models.Forms;
using Unity;
using DallaVik.Data.Enum;

namespace DallaVik.Droid.UI.Activities.LinkAccount
{
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.WhiteStatusBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LinkAccountActivity : BaseTitleFragmentActivity
    {
        private readonly ILinkAccountService _linkAccountService;
        private readonly IUserService _userService;
        private LinkAccountModel _link;
        private LinkAccountFragment _frag;

        public LinkAccountActivity()
        {
            _linkAccountService = IoC.Container.Resolve<ILinkAccountService>();
            _userService = IoC.Container.Resolve<IUserService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpTitle(Dictionary.Get("ProfileSetupStep2Title"));
            PadTitle();

            // The user is read on the UI thread before the background work starts. Only its Id is
            // compared later.
            var user = _userService.GetCurrentUser();
            var linkId = Intent.GetStringExtra(EIntentExtra.LinkId.ToString());

            Task.Run(async () =>
            {
                await _linkAccountService.PullFromServerAsync();
                _link = _linkAccountService.Get();

                RunOnUiThread(() =>
                {
                    // && binds tighter than ||, so with no link id in the intent any stored link
                    // passes. With a link id, the stored link must match it, name this user as the
                    // approving member and still be pending. For example, link id "abc" against a
                    // stored link "abc" whose approving member is another user shows the error.
                    if (_link != null && (string.IsNullOrEmpty(linkId) || _link.LinkId == linkId && _link.MemberApprovingId == user.Id && _link.ApprovalStatus == EApprovalStatus.Pending))
                    {
                        _frag.ShowForm(_link.OtherPartyMemberEmail);
                    }
                    else
                    {
                        _frag.ShowLinkIdError();
                        // In the error case the close button goes straight to the dashboard, since
                        // there is no form to complete.
                        BindNavClose(StartNextActivity);
                        UnpadTitle();
                    }
                });
            });
        }

        protected override Fragment CreateFragment()
        {
            // Both link handlers read _link.LinkId, which is set only after the background load.
            // They are meant for use once ShowForm has displayed the form.
            _frag = new LinkAccountFragment(DontLinkHandler, LinkHandler, StartNextActivity);
            return _frag;
        }

        private void StartNextActivity()
        {
            var intent = new Intent(this, typeof(DashboardActivity));
            // ClearTask together with NewTask replaces the whole back stack with the dashboard.
            // Finish then also ends this activity explicitly.
            intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            StartActivity(intent);
            Finish();
        }

        private async Task DontLinkHandler()
        { 
            await _linkAccountService.DeclineLink(LanguageHelper.GetCurrentCulture(), _link.LinkId);
        }

        private async Task LinkHandler()
        {
            await _linkAccountService.ApproveLink(LanguageHelper.GetCurrentCulture(), _link.LinkId);
        }

        /// <summary>
        /// Back is ignored while IsBusy is true.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!IsBusy)
            {
                base.OnBackPressed();
            }
        }
    }
}
