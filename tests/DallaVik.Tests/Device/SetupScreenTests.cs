// Profile setup on the device stand-in after a first login: the steps the server's switches enable, with their
// numbers, then the Dashboard, which sends the link answer or request kept by the link step; a restart opens it directly.
using System;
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
    [Collection("App")]
    public class SetupScreenTests
    {
        /// <summary>
        /// This checks both the activity on screen and its step counter, which reads as
        /// "step/total", for example "2/4".
        /// </summary>
        static void AssertStep(string screen, string activity, string number)
        {
            Assert.Contains("== " + activity, screen);
            Assert.Contains($"tv_setup_step TextView \"{number}\"", screen);
        }

        [Fact]
        public async Task An_invited_member_goes_through_the_five_steps_and_the_link_answer_reaches_the_inviter_after_setup()
        {
            var inviter = await NewMember();
            var invited = NewEmail();
            // The invitation goes to an address that has no account yet. Its latest e-mail body is
            // used below as the start link.
            Assert.True(await TestApp.Resolve<ILinkAccountService>().CreateLink(Lang, new CreateLinkRequest { Email = invited, Name = "Ivy" }));
            var data = NewDeviceData();
            var link = Server(d => d.Emails.Last(e => e.To == invited).Body);

            using (var device = new DeviceSession(data, link))
            {
                foreach (var step in new[] { "tap consent_cb", "tap consent_marketing_reject_radiobutton", "tap button", "type tbRegisterPassword Good1!pass",
                    "type tbRegisterFirstname Ivy", "type tbRegisterSurname Vine", "tap cbUnder16Declaration" })
                {
                    device.Run(step);
                }
                var details = device.Run("tap button");
                AssertStep(details, "SetupYourDetailsActivity", "1/5");
                // Continue stays disabled until a gender is chosen, and on step 2 until the link
                // is answered.
                Assert.Contains("button Button \"Continue\" [disabled]", details);
                device.Run("tap female");

                var answer = device.Run("tap button");
                AssertStep(answer, "SetupMemberLinkActivity", "2/5");
                Assert.Contains($"settings_linkaccount_email TextView \"{inviter.Email}\"", answer);
                Assert.Contains("button Button \"Continue\" [disabled]", answer);
                device.Run("tap settings_linkaccount_radio_accept");

                AssertStep(device.Run("tap button"), "SetupQolActivity", "3/5");
                AssertStep(device.Run("tap button"), "SetupHlqActivity", "4/5");
                AssertStep(device.Run("tap button"), "SetupInterestsActivity", "5/5");
                // At the last step the answer has still not reached the server. The status is
                // still 0, because the link step only keeps the answer until setup is done.
                Assert.Equal(0, Server(d => d.Links.Single(l => l.InvitedEmail == invited).ApprovalStatus));

                Assert.Contains("dashboard_welcome_view TextView \"Welcome, Ivy", device.Run("tap button"));
                // Finishing the interests step opens the Dashboard. The approval then reaches the
                // server, and the profile is marked complete.
                Assert.True(await Eventually(() => Server(d => d.Links.Single(l => l.InvitedEmail == invited).ApprovalStatus) == 1));
                Assert.True(Member(invited).ProfileSetupComplete);
            }
            using (var again = new DeviceSession(data))
            {
                Assert.Contains("== DashboardActivity", again.StartScreen);
            }
        }

        [Fact]
        public async Task A_switched_off_step_is_left_out_of_the_numbers_and_a_link_request_is_sent_once_setup_is_done()
        {
            var email = await Register();
            var other = NewEmail();
            // Switching off the QoL step drops it from the count, so the total is 4 and HLQ
            // becomes step 3. The finally block clears the switch for the other tests.
            Environment.SetEnvironmentVariable("DALLAVIK_FEATURES", "IsProfileSetupQolEnabled=false");
            try
            {
                using var device = new DeviceSession(NewDeviceData());
                device.Run("type loginActivity_emailInput " + email);
                device.Run("type loginActivity_passwordInput " + Password);
                AssertStep(device.Run("tap button"), "SetupYourDetailsActivity", "1/4");
                device.Run("tap male");
                AssertStep(device.Run("tap button"), "SetupMemberLinkActivity", "2/4");

                // A name alone is not enough, and Continue is enabled only once an e-mail is also
                // typed.
                Assert.Contains("button Button \"Continue\" [disabled]", device.Run("type name_value Olly Oak"));
                device.Run("type email_value " + other);
                AssertStep(device.Run("tap button"), "SetupHlqActivity", "3/4");
                AssertStep(device.Run("tap button"), "SetupInterestsActivity", "4/4");
                // No link exists before setup is finished.
                Assert.DoesNotContain(Server(d => d.Links), l => l.InvitedEmail == other);

                Assert.Contains("== DashboardActivity", device.Run("tap button"));
                // The address has no account, so the request is expected to send it an e-mail
                // whose body contains action=register.
                Assert.True(await Eventually(() => Server(d => d.Emails.Any(e => e.To == other && e.Body.Contains("action=register")))));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DALLAVIK_FEATURES", null);
            }
        }
    }
}
