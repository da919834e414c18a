// The start path on the device stand-in: application, splash, launch (dictionary download) and login.
using System;
using System.IO;
using System.Threading.Tasks;
using DallaVik.Device;
using DallaVik.Tests.Api;
using Xunit;

namespace DallaVik.Tests.Device
{
    [Collection("App")]
    public class StartTests
    {
        static string NewDeviceData()
        {
            _ = ApiServer.Api;
            return Path.Combine(TestApp.DataDirectory, "device-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void Start_downloads_the_dictionary_and_shows_the_login_labels()
        {
            using var device = new DeviceSession(NewDeviceData());

            Assert.StartsWith("== LoginActivity", device.StartScreen);
            Assert.Contains("loginActivity_emailLabel TextView \"E-mail\"", device.StartScreen);
            Assert.Contains("button Button \"Log in\" [disabled]", device.StartScreen);
        }

        [Fact]
        public void Leaving_a_login_field_shows_its_message()
        {
            using var device = new DeviceSession(NewDeviceData());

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
                Assert.Contains("TV_Banner_Text TextView \"The user name or password is incorrect.\"", device.Run("tap button"));

                device.Run("type loginActivity_passwordInput " + ApiServer.Password);
                Assert.StartsWith("== SetupYourDetailsActivity", device.Run("tap button"));
            }
            using (var again = new DeviceSession(data))
            {
                Assert.StartsWith("== SetupYourDetailsActivity", again.StartScreen);
            }
        }
    }
}
