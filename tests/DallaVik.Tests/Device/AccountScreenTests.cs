// Account jobs on the device stand-in, started as a new user starts them: register (role, consent, details), the
// invitation link, forgotten password, links that go to the browser, content pages and updated terms.
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Device;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Xunit;
using static DallaVik.Tests.Device.Devices;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Device
{
    /// <summary>
    /// In the "App" collection with the other tests, because they all share TestApp, the server and
    /// the static device state.
    /// </summary>
    [Collection("App")]
    public class AccountScreenTests
    {
        /// <summary>
        /// Has an upper-case letter, a lower-case letter, a digit and a special character. Each
        /// weak password below lacks one of these or is shorter.
        /// </summary>
        const string Good = "Good1!pass";

        /// <summary>
        /// The body of the latest e-mail the server recorded for that address. Last throws if there
        /// is none.
        /// </summary>
        static string LastEmailTo(string to) => Server(d => d.Emails.Last(e => e.To == to).Body);

        /// <summary>
        /// From the login screen: open registration, choose carer, continue, tick the mandatory
        /// consent box, accept marketing and continue. The steps end on RegisterActivity.
        /// </summary>
        static readonly string[] ToRegistration = { "tap loginActivity_registerLabel", "tap profile_setup_user_type_carer", "tap button",
            "tap consent_cb", "tap consent_marketing_confirm_radiobutton", "tap button" };

        /// <summary>
        /// Runs the steps in order and discards the screens they return.
        /// </summary>
        static void Steps(DeviceSession device, params string[] steps)
        {
            foreach (var step in steps)
            {
                device.Run(step);
            }
        }

        // ---- register ----

        [Fact]
        public void Continue_stays_disabled_until_a_role_then_the_mandatory_box_and_a_marketing_choice_are_made()
        {
            // NewDeviceData gives the session fresh device storage, and using disposes the session
            // when the test ends.
            using var device = new DeviceSession(NewDeviceData());
            // Run returns the screen as text, and the tests look in it for markers such as "==
            // Activity", "[disabled]" and "outside:".
            Assert.Contains("button Button \"Continue\" [disabled]", device.Run("tap loginActivity_registerLabel"));
            Assert.DoesNotContain("[disabled]", device.Run("tap profile_setup_user_type_carer"));

            Assert.Contains("== ConsentFormActivity", device.Run("tap button"));
            Assert.Contains("button Button \"Continue\" [disabled]", device.Run("tap consent_cb"));
            // The second tap unticks the box, so Continue stays disabled. For example: tick,
            // untick, then choose marketing, which leaves the box unticked and Continue disabled;
            // the third tap ticks it again.
            Assert.Contains("button Button \"Continue\" [disabled]", device.Run("tap consent_cb"));
            Assert.Contains("button Button \"Continue\" [disabled]", device.Run("tap consent_marketing_confirm_radiobutton"));
            device.Run("tap consent_cb");

            Assert.Contains("== RegisterActivity", device.Run("tap button"));
        }

        [Fact]
        public void Registering_refuses_each_weak_password_then_shows_the_success_screen_and_the_member_can_log_in()
        {
            var email = NewEmail();
            using var device = new DeviceSession(NewDeviceData());
            Steps(device, ToRegistration);
            Steps(device, "type tbRegisterEmail " + email, "type tbRegisterSurname Berg", "tap cbUnder16Declaration");
            // These are, in order: shorter than the others and missing an upper-case letter, no
            // upper case, no lower case, no special character and no digit.
            foreach (var weak in new[] { "Sh1!abc", "lower1!case", "UPPER1!CASE", "NoSpecial12", "NoNumber!!x" })
            {
                device.Run("type tbRegisterPassword " + weak);
                // Each password is followed by typing another field, and the screen this returns
                // shows the password check and a disabled Create button.
                var screen = device.Run("type tbRegisterFirstname Anna");
                Assert.Contains("tvPasswordError TextView \"Your password must have", screen);
                Assert.Contains("button Button \"Create an account\" [disabled]", screen);
            }
            device.Run("type tbRegisterPassword " + Good);

            Assert.Contains("== RegisterSuccessActivity", device.Run("tap button"));
            // The carer role and the marketing acceptance come from ToRegistration.
            Assert.Equal(("Carer", true), (Member(email).Role, Member(email).EmailMarketingSubscribed));
            // The success screen's button hands over to the e-mail app outside the app.
            Assert.Contains("outside: e-mail app", device.Run("tap button"));

            Assert.Contains("== LoginActivity", device.Run("tap I_Header_Close"));
            device.Run("type loginActivity_emailInput " + email);
            device.Run("type loginActivity_passwordInput " + Good);
            // A member who has just registered lands on the details setup after logging in.
            Assert.Contains("== SetupYourDetailsActivity", device.Run("tap button"));
        }

        [Fact]
        public async Task A_refused_registration_shows_the_error_banner_and_not_the_success_screen()
        {
            // The address is already registered, so registering it again from the device is
            // refused.
            var email = await Register();
            using var device = new DeviceSession(NewDeviceData());
            Steps(device, ToRegistration);
            Steps(device, "type tbRegisterEmail " + email, "type tbRegisterPassword " + Good, "type tbRegisterFirstname Anna",
                "type tbRegisterSurname Berg", "tap cbUnder16Declaration");

            var screen = device.Run("tap button");
            // The screen stays on registration and shows the error banner.
            Assert.Contains("== RegisterActivity", screen);
            Assert.Contains("TV_Banner_Text TextView \"Something went wrong. Please try again.\"", screen);
        }

        [Fact]
        public async Task An_invitation_link_opens_the_consent_form_then_registration_with_the_email_filled_in_and_locked()
        {
            await NewMember();
            var invited = NewEmail();
            // The patient invites a new address. The server records an e-mail whose body is passed
            // to the session as the link the app is started with.
            Assert.True(await TestApp.Resolve<ILinkAccountService>().CreateLink(Lang, new CreateLinkRequest { Email = invited, Name = "Ivy" }));

            using var device = new DeviceSession(NewDeviceData(), LastEmailTo(invited));
            Assert.Contains("== ConsentFormActivity", device.StartScreen);
            device.Run("tap consent_cb");
            // Marketing is rejected this time. Continue then shows the invited address filled in
            // and disabled.
            device.Run("tap consent_marketing_reject_radiobutton");
            Assert.Contains($"tbRegisterEmail EditText \"{invited}\" hint=\"Enter your e-mail\" [disabled]", device.Run("tap button"));

            Steps(device, "type tbRegisterPassword " + Good, "type tbRegisterFirstname Ivy", "type tbRegisterSurname Vine", "tap cbUnder16Declaration");
            Assert.Contains("== SetupYourDetailsActivity", device.Run("tap button"));
            // The role is carer, even though no role was tapped on this path.
            Assert.Equal("Carer", Member(invited).Role);
        }

        // ---- forgotten password ----

        [Fact]
        public async Task Forgotten_password_asks_for_the_email_then_reaches_the_success_screen_and_the_email_app()
        {
            var email = await Register();
            using var device = new DeviceSession(NewDeviceData());
            device.Run("tap loginActivity_forgottenPasswordLabel");

            // The address field is submitted with nothing usable in it. The form answers with the
            // empty-address error and a disabled Continue.
            var empty = device.Run("type et_forgottenpassword_email \\n");
            Assert.Contains("tv_forgottenpassword_email_error TextView \"Please enter your e-mail address\"", empty);
            Assert.Contains("button Button \"Continue\" [disabled]", empty);

            device.Run("type et_forgottenpassword_email " + email);
            Assert.Contains("== ForgottenPasswordSuccessActivity", device.Run("tap button"));
            // The reset e-mail to that address carries action=forgottenpassword.
            Assert.Contains("action=forgottenpassword", LastEmailTo(email));
            Assert.Contains("outside: e-mail app", device.Run("tap button"));
        }

        [Fact]
        public void Without_an_email_app_the_open_email_buttons_leave_the_success_screens_open()
        {
            using var device = new DeviceSession(NewDeviceData());
            // MissingApps is static, so finally clears it even when an assertion fails, and later
            // tests still find an e-mail app.
            Android.App.Device.MissingApps.Add("e-mail app");
            try
            {
                device.Run("start RegisterSuccessActivity");
                var register = device.Run("tap button");
                Assert.Contains("== RegisterSuccessActivity", register);
                // No E/AndroidRuntime line in the output means the failed hand-over to the e-mail
                // app did not crash the screen.
                Assert.DoesNotContain("E/AndroidRuntime", register);

                device.Run("start ForgottenPasswordSuccessActivity");
                var forgotten = device.Run("tap button");
                Assert.Contains("== ForgottenPasswordSuccessActivity", forgotten);
                Assert.DoesNotContain("E/AndroidRuntime", forgotten);
            }
            finally
            {
                Android.App.Device.MissingApps.Clear();
            }
        }

        // ---- links ----

        [Fact]
        public void A_verify_link_goes_to_the_browser()
        {
            var uri = "https://localhost/?action=verify&email=a%40b.example";
            using var device = new DeviceSession(NewDeviceData(), uri);

            // The app hands the whole verify link to the browser and then closes.
            Assert.Contains("outside: browser: ACTION_MAIN " + uri, device.StartScreen);
            Assert.Contains("(no activity: the app is closed)", device.StartScreen);
        }

        [Fact]
        public void Terms_and_privacy_links_open_their_pages_and_a_link_inside_a_page_opens_that_page()
        {
            using var device = new DeviceSession(NewDeviceData());
            var terms = device.Run("link dallavik://1001");
            Assert.Contains("== GridContentPageActivity", terms);
            Assert.Contains("content WebView \"Terms and conditions", terms);
            // Back returns to the login screen, so the next link opens from there.
            device.Run("back");

            Assert.Contains("content WebView \"Privacy policy", device.Run("link dallavik://1002"));
            var inside = device.Run("link dallavik://1001");
            Assert.Contains("content WebView \"Terms and conditions", inside);
            // A link followed from inside a page puts a new page on top, and the page it came from
            // stays below.
            Assert.Contains("(below: GridContentPageActivity, LoginActivity)", inside);
            // A trailing slash opens the same page.
            Assert.Contains("content WebView \"Privacy policy", device.Run("link dallavik://1002/"));
            // A web link that only has a dallavik link inside its query is treated as external, so
            // the app asks before opening it.
            Assert.Contains("dialog AlertDialog \"Open external link?\"", device.Run("link https://www.example.org/share?to=dallavik://1002"));
        }

        // ---- updated terms ----

        [Fact]
        public async Task Changed_terms_show_the_update_form_on_the_next_screen_and_accepting_them_is_recorded()
        {
            var email = await Register();
            // With profile setup complete on the server, the login goes to the dashboard and not
            // to the details setup.
            Server(d => d.Members.First(m => m.Email == email).ProfileSetupComplete = true);
            using var device = new DeviceSession(NewDeviceData());
            device.Run("type loginActivity_emailInput " + email);
            device.Run("type loginActivity_passwordInput " + Password);
            Assert.Contains("== DashboardActivity", device.Run("tap button"));

            // Inside this block the settings content has TermsVersion raised from 1 to 2.
            using (Content("settings", settings => settings.Replace("\"TermsVersion\": 1", "\"TermsVersion\": 2")))
            {
                // The next screen opened shows the update form in place of settings.
                Assert.Contains("== UpdateConsentFormActivity", device.Run("menu dashboard_settings"));
                device.Run("tap consent_cb");
                device.Run("tap consent_marketing_confirm_radiobutton");

                Assert.Contains("== SettingsActivity", device.Run("tap button"));
                // The server records version 2 and the marketing choice made on the form.
                Assert.Equal((2, true), (Member(email).AcceptedTermsVersion, Member(email).EmailMarketingSubscribed));
                // Back goes to the dashboard, so the update form is not left behind settings.
                Assert.Contains("== DashboardActivity", device.Run("back"));
            }
        }
    }
}
