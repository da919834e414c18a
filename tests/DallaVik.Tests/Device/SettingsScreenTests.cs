// Settings and account links on the device stand-in, from the Dashboard of a member whose setup is done: the settings
// pages, personal details, interests, consents, export, password, links (ask, approve, decline, remove, invitation,
// carer lockout), logout, forced logout and deleting the account.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using DallaVik.Business.Interfaces;
using DallaVik.Device;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Xunit;
using static DallaVik.Tests.Device.Devices;
using DallaVik.Tests.Api;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Device
{
    /// <summary>
    /// The App collection keeps these tests from running in parallel with the other App tests. They
    /// share static state such as the container, the API server options, environment variables and
    /// the alarm list.
    /// </summary>
    [Collection("App")]
    public class SettingsScreenTests
    {
        const int Details = 0, Interests = 1, Privacy = 2, Security = 3, Link = 4;

        /// <summary>
        /// The device must be on a screen that has the dashboard_settings menu. The method returns
        /// the screen dump taken after tapping the row, so callers can assert on the page that
        /// opened.
        /// </summary>
        static string Open(DeviceSession device, int row)
        {
            device.Run("menu dashboard_settings");
            return device.Run("tap rview_settings " + row);
        }

        /// <summary>A patient who asked the app (through the API) to link with a new carer; returns both e-mails.</summary>
        static async Task<(string Patient, string Carer)> LinkRequest()
        {
            // The carer registers first, so the invitation goes to an existing account. The
            // patient is the member NewMember creates, and the link request below is made through
            // the app's own service.
            var carer = await Register("Carer", "Carl");
            var (patient, _) = await NewMember();
            // The Assert makes the setup fail here if the link request is not accepted, rather
            // than in a later, less clear step.
            Assert.True(await TestApp.Resolve<ILinkAccountService>().CreateLink(Lang, new CreateLinkRequest { Email = carer, Name = "Carl" }));
            return (patient, carer);
        }

        // ---- settings pages ----

        [Fact]
        public async Task The_settings_list_shows_the_version_and_opens_each_page()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            // The version label is on the settings list itself, so the menu dump is enough to
            // check it.
            Assert.Contains("tv_version TextView \"Version 1.0 (1)\"", device.Run("menu dashboard_settings"));

            // There are seven rows, and the last two both open GridContentPageActivity. Pressing
            // back after each tap returns to SettingsActivity, so the next row can be tapped from
            // the same list.
            var pages = new[] { "SettingsPersonalDetailsActivity", "SettingInterestsActivity", "SettingPrivacyActivity", "SettingSecurityActivity",
                "SettingsManageLinkActivity", "GridContentPageActivity", "GridContentPageActivity" };
            for (var row = 0; row < pages.Length; row++)
            {
                Assert.Contains("== " + pages[row], device.Run("tap rview_settings " + row));
                Assert.Contains("== SettingsActivity", device.Run("back"));
            }
        }

        [Fact]
        public async Task Personal_details_refuse_an_empty_first_name_and_changes_are_kept_after_a_restart()
        {
            var email = await Register();
            var (device, data, _) = await Dashboard(email);
            using (device)
            {
                Open(device, Details);
                // Update must be disabled while the first name is empty, so the refusal is seen
                // before anything is sent.
                Assert.Contains("button Button \"Update\" [disabled]", device.Run("type firstname_input \\n"));
                device.Run("type firstname_input Annie");
                // Choosing the Other radio button also changes the gender, which the server check
                // below expects as "Other".
                device.Run("tap other");
                Assert.Contains("TV_Banner_Text TextView \"Your details have been updated.\"", device.Run("tap button"));
            }
            // The server side is read through Eventually, so the check does not require the upload
            // to have finished by the time the banner appears.
            Assert.True(await Eventually(() => Member(email).FirstName == "Annie" && Member(email).Gender == "Other"));

            // A new session on the same data folder acts as a restart. The welcome text and the
            // page must both show the saved values.
            using var again = new DeviceSession(data);
            Assert.Contains("Welcome, Annie!", again.StartScreen);
            var page = Open(again, Details);
            Assert.Contains("firstname_input EditText \"Annie\"", page);
            Assert.Contains("other RadioButton \"Other\" [checked]", page);
        }

        [Fact]
        public async Task Details_changed_on_the_server_are_pulled_when_nothing_local_is_waiting()
        {
            var email = await Register();
            var (device, data, _) = await Dashboard(email);
            // The first session is closed before the server record changes, and it made no local
            // edits. The restart therefore has nothing waiting to upload, and it must take the
            // server's first name "Zed".
            device.Dispose();
            Server(d => d.Members.Single(m => m.Email == email).FirstName = "Zed");

            using var again = new DeviceSession(data);
            Assert.Contains("firstname_input EditText \"Zed\"", Open(again, Details));
        }

        [Fact]
        public async Task Chosen_interests_reach_the_server_and_are_kept_after_a_restart()
        {
            var email = await Register();
            var (device, data, _) = await Dashboard(email);
            using (device)
            {
                Open(device, Interests);
                device.Run("tap Diet");
                device.Run("tap Caring");
                Assert.Contains("TV_Banner_Text TextView \"Your details have been updated.\"", device.Run("tap button"));
            }
            // Sorting the ids makes the check independent of the order in which Diet and Caring
            // were tapped.
            Assert.True(await Eventually(() => Member(email).InterestNodeIds.OrderBy(i => i).SequenceEqual(new[] { 1803, 1805 })));

            using var again = new DeviceSession(data);
            var page = Open(again, Interests);
            Assert.Contains("interest_list_item_text TextView \"Diet\" [selected]", page);
            // The quote followed by a newline means the Sleep line must end there, with no
            // [selected] mark after it.
            Assert.Contains("interest_list_item_text TextView \"Sleep\"\n", page);
        }

        [Fact]
        public async Task Unticking_the_research_consent_reaches_the_server()
        {
            var email = await Register();
            var (device, _, _) = await Dashboard(email);
            using var _d = device;
            Assert.Contains("ResearchConsentCheckBox CheckBox", Open(device, Privacy));

            // Only the first dump line naming the checkbox is checked. That line must show
            // [unchecked] after the tap, so the consent was set before the tap.
            Assert.Contains("[unchecked]", device.Run("tap ResearchConsentCheckBox").Split('\n').First(l => l.Contains("ResearchConsentCheckBox")));
            Assert.True(await Eventually(() => !Member(email).DataResearchConsented));
        }

        [Fact]
        public async Task Ticking_the_marketing_consent_reaches_the_server()
        {
            var email = await Register();
            var (device, _, _) = await Dashboard(email);
            using var _d = device;
            Open(device, Privacy);

            // Ticking the box saves on its own, and the banner appears without a separate save
            // button.
            Assert.Contains("TV_Banner_Text TextView \"Your details have been updated.\"", device.Run("tap MarketingConsentCheckBox"));
            Assert.True(await Eventually(() => Member(email).EmailMarketingSubscribed));
        }

        [Fact]
        public async Task Export_saves_a_csv_of_my_data_and_offers_to_share_it()
        {
            var email = await Register();
            var (device, data, _) = await Dashboard(email);
            using var _d = device;
            Open(device, Privacy);
            // A file where the export folder goes: the export fails, says so and can be tried again.
            var folder = Path.Combine(data, "sdcard", "DallaVik");
            File.WriteAllText(folder, "");
            Assert.Contains("TV_Banner_Text TextView \"Something went wrong. Please try again.\"", device.Run("tap export_button button"));
            File.Delete(folder);

            Assert.Contains("dialog AlertDialog \"File downloaded\"", device.Run("tap export_button button"));
            var shared = device.Run("dialog neutral");
            var file = Regex.Match(shared, @"outside: share chooser: .*ACTION_VIEW content://com\.norlalor\.dallavik\.fileprovider/(\S+\.csv) type=text/csv");
            Assert.True(file.Success, shared);
            Assert.Contains("Profile,Email," + email, File.ReadAllText(Path.Combine(data, file.Groups[1].Value)));
        }

        [Fact]
        public async Task Change_password_checks_the_rules_and_then_only_the_new_password_logs_in()
        {
            var email = await Register();
            var (device, _, _) = await Dashboard(email);
            using var _d = device;
            Open(device, Security);
            device.Run("type PasswordInput weak");
            // A weak password is refused on the page, and the rule message is shown.
            Assert.Contains("PasswordError TextView \"Your password must have", device.Run("tap ChangePasswordButton button"));
            device.Run("type PasswordInput New2!pass");
            Assert.Contains("TV_Banner_Text TextView \"Your details have been updated.\"", device.Run("tap ChangePasswordButton button"));

            // Back returns to the settings list, where bt_logout is. Logging in again proves that
            // the old password no longer works and the new one does.
            device.Run("back");
            Assert.Contains("== LoginActivity", device.Run("tap bt_logout"));
            device.Run("type loginActivity_emailInput " + email);
            device.Run("type loginActivity_passwordInput " + Password);
            Assert.Contains("The user name or password is incorrect.", device.Run("tap button"));
            device.Run("type loginActivity_passwordInput New2!pass");
            Assert.Contains("== DashboardActivity", device.Run("tap button"));
        }

        // ---- account links ----

        [Fact]
        public async Task A_patient_asks_a_carer_who_approves_in_settings_both_see_the_link_and_a_swipe_removes_it()
        {
            var patient = await Register();
            var carer = await Register("Carer", "Carl");
            // The patient's data folder is kept, so the patient can be restarted later and must
            // see the carer's approval.
            var (device, data, _) = await Dashboard(patient);
            using (device)
            {
                Open(device, Link);
                device.Run("type email_value " + carer);
                device.Run("type name_value Carl");
                Assert.Contains("link_status TextView \"Your link request is waiting for approval.\"", device.Run("tap link_btn button"));
            }
            // The carer logs in on a fresh device of their own. The pending request must offer
            // Approve there.
            var (carerDevice, _, _) = await Dashboard(carer);
            using (carerDevice)
            {
                Assert.Contains("btn_approve StateButton", Open(carerDevice, Link));
                var approved = carerDevice.Run("tap btn_approve button");
                Assert.Contains("link_status TextView \"Linked\"", approved);
                // Once the carer approves, each side lists the other's e-mail.
                Assert.Contains("tv_account_email TextView \"" + patient + "\"", approved);
            }

            using var again = new DeviceSession(data);
            var linked = Open(again, Link);
            Assert.Contains("link_status TextView \"Linked\"", linked);
            Assert.Contains("tv_account_email TextView \"" + carer + "\"", linked);
            // Swiping row 0 asks for confirmation first. Confirming brings back the empty request
            // form, and the server marks the link as deleted rather than dropping it.
            Assert.Contains("dialog AlertDialog \"Remove link\"", again.Run("swipe recycler_view 0"));
            Assert.Contains("email_value EditText", again.Run("dialog positive"));
            Assert.True(Server(d => d.Links.Single(l => l.InvitedEmail == carer).Deleted));
        }

        [Fact]
        public async Task Removing_a_link_the_server_no_longer_has_says_so_and_shows_the_link_again()
        {
            var (patient, carer) = await LinkRequest();
            // The link is approved directly on the server, so the patient opens the page already
            // Linked.
            Server(d => d.Links.Single(l => l.InvitedEmail == carer).ApprovalStatus = 1);
            var (device, _, _) = await Dashboard(patient);
            using var _d = device;
            Assert.Contains("link_status TextView \"Linked\"", Open(device, Link));

            // The link is deleted on the server after the page has loaded. The swipe-remove then
            // fails with the error banner, and the carer's row stays on the page.
            Server(d => d.Links.Single(l => l.InvitedEmail == carer).Deleted = true);
            device.Run("swipe recycler_view 0");
            var page = device.Run("dialog positive");
            Assert.Contains("TV_Banner_Text TextView \"Something went wrong. Please try again.\"", page);
            Assert.Contains("tv_account_email TextView \"" + carer + "\"", page);
        }

        [Fact]
        public async Task A_declined_request_shows_as_declined_to_the_member_who_asked()
        {
            var (patient, carer) = await LinkRequest();
            var (carerDevice, _, _) = await Dashboard(carer);
            using (carerDevice)
            {
                Open(carerDevice, Link);
                // The decline is confirmed by a banner on the carer's device. The patient then
                // sees that the request was declined and is offered the request form again.
                Assert.Contains("TV_Banner_Text TextView \"The link request has been declined.\"", carerDevice.Run("tap btn_decline button"));
            }
            var (device, _, _) = await Dashboard(patient);
            using var _d = device;
            var page = Open(device, Link);
            Assert.Contains("TV_Banner_Text TextView \"Your link request was declined.\"", page);
            Assert.Contains("email_value EditText", page);
        }

        [Fact]
        public async Task A_carer_whose_link_is_not_approved_sees_the_locked_panel_until_refresh_after_approval()
        {
            // The carer's link is still waiting for approval, so dashboard pages 2 and 3 both show
            // the locked text.
            var (_, carer) = await LinkRequest();
            var (device, _, _) = await Dashboard(carer);
            using var _d = device;
            const string Locked = "You can add data once the person you care for has approved your link request.";
            Assert.Contains(Locked, device.Run("page 3"));
            Assert.Contains(Locked, device.Run("page 2"));

            // Approval happens on the server alone. The panel changes only when its refresh button
            // is tapped, and after that the data page shows no readings and page 3 is unlocked as
            // well.
            Server(d => d.Links.Single(l => l.InvitedEmail == carer).ApprovalStatus = 1);
            var unlocked = device.Run("tap fragment_dashboard_loading_state_button button");
            Assert.Contains("TV_Banner_Text TextView \"Your link request has been approved.\"", unlocked);
            Assert.DoesNotContain(Locked, unlocked);
            Assert.Contains("fragment_my_data_no_data_message TextView \"No readings yet\"", unlocked);
            Assert.DoesNotContain(Locked, device.Run("page 3"));
        }

        [Fact]
        public async Task An_invitation_link_opens_the_link_screen_where_accepting_approves_the_link()
        {
            var (patient, carer) = await LinkRequest();
            // The carer logs in once so the data folder holds a session, and that session is
            // closed before the invitation is opened.
            var (dashboard, data, _) = await Dashboard(carer);
            dashboard.Dispose();

            // The latest e-mail body sent to the carer is passed as the start link. The app must
            // open LinkAccountActivity for the patient who asked.
            using var device = new DeviceSession(data, Server(d => d.Emails.Last(e => e.To == carer).Body));
            var screen = device.StartScreen;
            Assert.Contains("== LinkAccountActivity", screen);
            Assert.Contains("settings_linkaccount_email TextView \"" + patient + "\"", screen);
            device.Run("tap settings_linkaccount_radio_accept");
            Assert.Contains("== DashboardActivity", device.Run("tap settings_linkaccount_btn button"));
            // Accepting sets the approval status to 1, which is the same value the other tests set
            // to mean approved.
            Assert.Equal(1, Server(d => d.Links.Single(l => l.InvitedEmail == carer).ApprovalStatus));
        }

        [Fact]
        public async Task An_invitation_already_answered_shows_the_invalid_link_text_and_close_goes_to_the_dashboard()
        {
            var (_, carer) = await LinkRequest();
            // The request is answered on the server with status 2 before the invitation is opened,
            // so the link screen treats it as no longer valid.
            Server(d => d.Links.Single(l => l.InvitedEmail == carer).ApprovalStatus = 2);
            var (dashboard, data, _) = await Dashboard(carer);
            dashboard.Dispose();

            using var device = new DeviceSession(data, Server(d => d.Emails.Last(e => e.To == carer).Body));
            Assert.Contains("This link request is no longer valid.", device.StartScreen);
            Assert.Contains("== DashboardActivity", device.Run("tap I_Header_Close"));
        }

        // ---- logout, forced logout, delete ----

        [Fact]
        public async Task Logout_cancels_the_reminders_and_returns_to_login_also_after_a_restart()
        {
            var (device, data, _) = await Dashboard();
            using (device)
            {
                // Reminders must exist before logout, or "no alarms set" would prove nothing. The
                // list is read under its own lock.
                Assert.True(await Eventually(() => { lock (AlarmManager.Alarms) return AlarmManager.Alarms.Count > 0; }));
                device.Run("menu dashboard_settings");

                Assert.Contains("== LoginActivity", device.Run("tap bt_logout"));
                // Logging out must clear every alarm.
                Assert.Contains("(no alarms set)", device.Run("alarms"));
            }
            using var again = new DeviceSession(data);
            // The restart opens at login, so logging out is kept in the data folder.
            Assert.StartsWith("== LoginActivity", again.StartScreen);
        }

        [Fact]
        public async Task When_the_token_can_no_longer_be_refreshed_the_open_screen_goes_to_login()
        {
            var email = await Register();
            // Access tokens last 2 seconds only while Dashboard logs in. The finally block
            // restores the old lifetime, so tests after this one run with the usual value.
            var seconds = ApiServer.Api.Options.TokenSeconds;
            ApiServer.Api.Options.TokenSeconds = 2;
            (DeviceSession Device, string Data, string Email) dashboard;
            try { dashboard = await Dashboard(email); }
            finally { ApiServer.Api.Options.TokenSeconds = seconds; }
            using var device = dashboard.Device;
            Open(device, Details);

            var id = Member(email).Id;
            // Deleting the member's refresh tokens and then waiting 2.5 seconds, longer than the
            // 2-second token life, leaves an expired access token that cannot be renewed. The next
            // save must send the open screen to login.
            Server(d => d.RefreshTokens.RemoveAll(t => t.MemberId == id));
            await Task.Delay(2500);
            device.Run("type firstname_input Fay");
            Assert.Contains("== LoginActivity", device.Run("tap button"));
        }

        [Fact]
        public async Task Deleting_the_account_removes_it_from_the_server_and_returns_to_login()
        {
            var email = await Register();
            var (device, _, _) = await Dashboard(email);
            using var _d = device;
            Open(device, Privacy);

            // Deleting asks for confirmation. Confirming opens login with the deleted banner, and
            // the member is gone from the server.
            Assert.Contains("dialog AlertDialog \"Delete your account?\"", device.Run("tap delete_button button"));
            var login = device.Run("dialog positive");
            Assert.Contains("== LoginActivity", login);
            Assert.Contains("TV_Banner_Text TextView \"Your account has been deleted.\"", login);
            Assert.Null(Member(email));
        }
    }
}
