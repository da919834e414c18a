// The start path on the device stand-in: application, splash, launch (dictionary download, and the sync again when the
// locale changed) and login, with what crash reporting gets when the server can't be reached.
using System;
using System.Threading.Tasks;
using DallaVik.Device;
using DallaVik.Tests.Api;
using Xunit;
using static DallaVik.Tests.Device.Devices;

namespace DallaVik.Tests.Device
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void Start_downloads_the_dictionary_and_shows_the_login_labels()
        {
            // A new data folder makes this a first start.
            using var device = new DeviceSession(NewDeviceData());

            Assert.StartsWith("== LoginActivity", device.StartScreen);
            Assert.Contains("loginActivity_emailLabel TextView \"E-mail\"", device.StartScreen);
            // With both fields empty, the Log in button is disabled.
            Assert.Contains("button Button \"Log in\" [disabled]", device.StartScreen);
        }

        [Fact]
        public void A_first_start_whose_dictionary_download_fails_shows_the_error_and_ok_closes_the_app()
        {
            var data = NewDeviceData();
            // While the NoServer scope is open the server cannot be reached. On a first start the
            // dictionary download fails, and OK on the error closes the app.
            using (NoServer())
            {
                using var device = new DeviceSession(data);

                Assert.Contains("\"Something went wrong. Please try again.\"", device.StartScreen);
                Assert.Contains("(no activity: the app is closed)", device.Run("dialog neutral"));
            }
        }

        [Fact]
        public void Leaving_a_login_field_shows_its_message()
        {
            using var device = new DeviceSession(NewDeviceData());

            // Messages appear when a field loses focus, so tapping the other field triggers the
            // check. The text "someone@" gets the invalid-address message rather than the empty
            // one.
            device.Run("tap loginActivity_emailInput");
            Assert.Contains("loginActivity_emailErrorMessageText TextView \"Please enter your e-mail address\"", device.Run("tap loginActivity_passwordInput"));
            Assert.Contains("loginActivity_passwordErrorMessageLabel TextView \"Please enter your password\"", device.Run("tap loginActivity_emailInput"));
            device.Run("type loginActivity_emailInput someone@");
            Assert.Contains("loginActivity_emailErrorMessageText TextView \"Please enter a valid e-mail address\"", device.Run("tap loginActivity_passwordInput"));
        }

        [Fact]
        public async Task Login_goes_on_to_the_next_screen_and_a_restart_does_not_ask_again()
        {
            var data = NewDeviceData();
            var email = await ApiServer.Register();
            using (var device = new DeviceSession(data))
            {
                device.Run("type loginActivity_emailInput " + email);
                device.Run("type loginActivity_passwordInput wrong");
                // A wrong password leaves the user on login with a banner. The right one goes to
                // setup, because this member's profile is not set up yet.
                Assert.Contains("TV_Banner_Text TextView \"The user name or password is incorrect.\"", device.Run("tap button"));

                device.Run("type loginActivity_passwordInput " + ApiServer.Password);
                Assert.StartsWith("== SetupYourDetailsActivity", device.Run("tap button"));
            }
            using (var again = new DeviceSession(data))
            {
                // A restart resumes at the setup screen instead of asking for login again.
                Assert.StartsWith("== SetupYourDetailsActivity", again.StartScreen);
            }
        }

        [Fact]
        public async Task A_start_in_another_locale_downloads_its_dictionary_and_syncs_again()
        {
            Environment.SetEnvironmentVariable("DALLAVIK_LOCALE", "en-GB");
            try
            {
                var (device, data, _) = await Dashboard();
                using (device)
                {
                    // The en-GB welcome has no exclamation mark, and the en-US one checked below
                    // has one. That difference shows the other locale's dictionary was downloaded.
                    Assert.Contains("dashboard_welcome_view TextView \"Welcome, Pat\"", device.Run("show"));
                }
                Environment.SetEnvironmentVariable("DALLAVIK_LOCALE", "en-US");
                // The served measurements content renames Weight to Body weight. Seeing the new
                // name after the restart shows that the locale change synced the content again.
                using (Content("measurements", m => m.Replace("\"DisplayName\": \"Weight\"", "\"DisplayName\": \"Body weight\"")))
                using (var again = new DeviceSession(data))
                {
                    Assert.Contains("(shown: LaunchActivity", again.StartScreen);
                    Assert.Contains("dashboard_welcome_view TextView \"Welcome, Pat!\"", again.StartScreen);
                    Assert.Contains("overlay_cell_title TextView \"Body weight\"", again.Run("tap my_data_add_data_fab"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("DALLAVIK_LOCALE", null);
            }
        }

        [Fact]
        public void A_login_the_server_does_not_answer_shows_the_error_and_is_reported_to_crash_reporting()
        {
            var data = NewDeviceData();
            // A first session with the server up gets the dictionary. That way the start without a
            // server reaches login instead of the download error tested above.
            using (new DeviceSession(data)) { }
            using (NoServer())
            {
                using var device = new DeviceSession(data);
                device.Run("type loginActivity_emailInput a@b.example");
                device.Run("type loginActivity_passwordInput " + ApiServer.Password);
                var screen = device.Run("tap button");

                Assert.Contains("TV_Banner_Text TextView \"Something went wrong. Please try again.\"", screen);
                // The failed request is expected in the dump as an HttpRequestException, tagged as
                // reported to crash reporting.
                Assert.Contains("[crashlytics] System.Net.Http.HttpRequestException", screen);
            }
        }
    }
}
