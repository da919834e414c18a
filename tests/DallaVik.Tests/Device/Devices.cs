// What the screen tests share: a new device folder, a new e-mail, a member logged in on a new device at the Dashboard,
// a server content file changed and the server out of reach, each for the length of a test.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DallaVik.Device;
using DallaVikApi;
using Xunit;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Device
{
    static class Devices
    {
        public static string NewDeviceData()
        {
            _ = Tests.Api.ApiServer.Api;
            return Path.Combine(TestApp.DataDirectory, "device-" + Guid.NewGuid().ToString("N"));
        }

        public static string NewEmail() => Guid.NewGuid().ToString("N") + "@example.com";

        /// <summary>A member whose profile setup is done on the server (with what `seed` adds), logged in on a new device: the Dashboard.</summary>
        public static async Task<(DeviceSession Device, string Data, string Email)> Dashboard(string email = null, Action<Member> seed = null)
        {
            email ??= await Register();
            Server(d => { var m = d.Members.First(x => x.Email == email); m.ProfileSetupComplete = true; seed?.Invoke(m); });
            var data = NewDeviceData();
            var device = new DeviceSession(data);
            device.Run("type loginActivity_emailInput " + email);
            device.Run("type loginActivity_passwordInput " + Password);
            Assert.Contains("== DashboardActivity", device.Run("tap button"));
            return (device, data, email);
        }

        /// <summary>Points the app at a loopback port where nothing listens, for the length of a test.</summary>
        public static IDisposable NoServer()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var root = Environment.GetEnvironmentVariable("DALLAVIK_API_ROOT");
            Environment.SetEnvironmentVariable("DALLAVIK_API_ROOT", $"http://{IPAddress.Loopback}:{((IPEndPoint)closed.LocalEndpoint).Port}/");
            closed.Stop();
            return new Restore(() => Environment.SetEnvironmentVariable("DALLAVIK_API_ROOT", root));
        }

        /// <summary>Changes a content file of the server for the length of a test.</summary>
        public static IDisposable Content(string name, Func<string, string> change)
        {
            var text = File.ReadAllText(ContentFile(name));
            File.WriteAllText(ContentFile(name), change(text));
            return new Restore(() => File.WriteAllText(ContentFile(name), text));
        }

        sealed class Restore : IDisposable
        {
            readonly Action _undo;
            public Restore(Action undo) { _undo = undo; }
            public void Dispose() => _undo();
        }
    }
}
