using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Device;
using Xunit;
using Xunit.Abstractions;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Device
{
    [Collection("App")]
    public class H11Scratch
    {
        readonly ITestOutputHelper _out;
        public H11Scratch(ITestOutputHelper o) { _out = o; }

        [Fact]
        public async Task Scratch()
        {
            var email = await Register();
            Server(d => d.Members.First(m => m.Email == email).ProfileSetupComplete = true);
            var data = Path.Combine(TestApp.DataDirectory, "device-" + Guid.NewGuid().ToString("N"));
            using var device = new DeviceSession(data);
            device.Run("type loginActivity_emailInput " + email);
            device.Run("type loginActivity_passwordInput " + Password);
            device.Run("tap button");
            device.Run("tap montly_quote_remove");
            var lang = "en-US";
            foreach (var step in new Func<Task>[] {
                () => TestApp.Resolve<IArticlesService>().SyncWithServerAsync(lang),
                () => TestApp.Resolve<IMindfulnessModuleService>().SyncWithServerAsync(lang),
                () => TestApp.Resolve<IQuoteService>().PullFromServerAsync(lang),
                () => TestApp.Resolve<IUserService>().SyncAsync(lang) })
            {
                try { await step(); _out.WriteLine("ok"); } catch (Exception ex) { _out.WriteLine(ex.ToString()); }
            }
        }
    }
}
