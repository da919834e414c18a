/*
 * Runs the member link step of profile setup by choosing one of two screens when the fragment is
 * built. If someone else's link request is pending for this member, LinkAccountFragment asks for
 * an answer, and KeepAnswer stores that answer as a preference flag. Otherwise ManageLinksFragment
 * lets the member create a request, and SaveLinkRequest stores it as JSON. Only the manage-links
 * screen gets a skip button and a background refresh from the server, and both screens leave
 * through GoToNextStep.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Enum;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Fragments.Settings;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Newtonsoft.Json;
using Unity;

namespace DallaVik.Droid.UI.Activities.ProfileSetup
{
    /// <summary>
    /// Serves both the member link and the add patient steps. The link request, or the answer to a
    /// request waiting for this member, is only kept in preferences here; the dashboard sends it once
    /// setup is complete.
    /// </summary>
    [Activity(Theme = "@style/AppTheme_Light.NoActionBar.NoStatusBackground", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SetupMemberLinkActivity : BaseProfileSetupActivity
    {
        private readonly ILinkAccountService _linkAccountService;
        private readonly IUserService _userService;
        /// <summary>
        /// Assigned only when CreateFragment builds the manage-links screen; on the answer screen
        /// it stays null.
        /// </summary>
        private ManageLinksFragment _frag;

        protected override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.AddPatient;

        protected override string TitleDictionaryKey => "ProfileSetupStep2Title";

        /// <summary>
        /// Both services are taken from the IoC container when the activity object is constructed,
        /// which happens before OnCreate, so CreateFragment can use them.
        /// </summary>
        public SetupMemberLinkActivity()
        {
            _linkAccountService = IoC.Container.Resolve<ILinkAccountService>();
            _userService = IoC.Container.Resolve<IUserService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // With no manage-links fragment there is nothing to refresh, so the skip button and
            // the server pull are both left out.
            if (_frag == null)
                return;

            ShowSkipButton();

            // Pulls link data from the server on a background task, then re-reads the stored link
            // and hands it to the fragment, so the screen reflects the server state.
            Task.Run(async () =>
            {
                await _linkAccountService.PullFromServerAsync();
                _frag.Update(_linkAccountService.Get());
            });
        }

        protected override Android.Support.V4.App.Fragment CreateFragment()
        {
            var link = _linkAccountService.Get();
            // A pending request that this member did not send is one that waits for their answer;
            // any other state, including no link at all, falls through to the manage-links screen.
            if (link != null && link.ApprovalStatus == EApprovalStatus.Pending && !link.IsMemberRequesting)
            {
                // Reject is the first callback and accept the second; each sets only its own
                // preference flag to true.
                return new LinkAccountFragment(() => KeepAnswer(EPreferenceKey.RejectMemberLink),
                    () => KeepAnswer(EPreferenceKey.AcceptMemberLink), GoToNextStep, link);
            }

            _frag = new ManageLinksFragment(
                _linkAccountService,
                _userService,
                AddLinkSuccess,
                SaveLinkRequest,
                _linkAccountService.Get(),
                Dictionary.Get("ProfileSetupContinueButtonText"),
                true);

            return _frag;
        }

        private Task<bool> SaveLinkRequest(CreateLinkRequest request)
        {
            // Overwrites any request saved earlier and reports success without contacting the
            // server.
            SharedPreferencesHelper.SetString(EPreferenceKey.CreateMemberLinkRequest, JsonConvert.SerializeObject(request));
            return Task.FromResult(true);
        }

        private Task KeepAnswer(EPreferenceKey answer)
        {
            SharedPreferencesHelper.SetBool(answer, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The reset action is not used, because a successful add simply moves on to the next step.
        /// </summary>
        private void AddLinkSuccess(Action resetForm)
        {
            GoToNextStep();
        }
    }
}
