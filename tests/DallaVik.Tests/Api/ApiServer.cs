// Starts the API stand-in once on a free loopback port, with its own copy of the data files, points
// the app's config at it (DALLAVIK_API_ROOT) and builds the app's maps; members log in as the app does.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.UI.AutoMapper;
using DallaVikApi;
using Xunit;

namespace DallaVik.Tests.Api
{
    public static class ApiServer
    {
        public const string Password = "Secret123";
        public const string Lang = "en-GB";

        public static readonly DallaVikApi.Api Api;

        static ApiServer()
        {
            var content = Path.Combine(TestApp.DataDirectory, "api-content");
            Directory.CreateDirectory(content);
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
            {
                File.Copy(file, Path.Combine(content, Path.GetFileName(file)), true);
            }
            Api = new DallaVikApi.Api(new ApiOptions { Port = 0, ContentDirectory = content });
            var app = DallaVikApi.Api.Build(Api);
            app.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("DALLAVIK_API_ROOT", DallaVikApi.Api.BaseUrl(app));
            AutoMapperConfig.RegisterMaps();
        }

        public static string ContentFile(string name) => Path.Combine(Api.Options.ContentDirectory, name + ".json");

        /// <summary>Reads or changes the server's state under its lock.</summary>
        public static T Server<T>(Func<StateData, T> read)
        {
            lock (Api.Store.Lock)
            {
                return read(Api.Store.Data);
            }
        }

        public static void Server(Action<StateData> change) => Server(d => { change(d); return true; });

        public static Member Member(string email) => Server(d => d.Members.FirstOrDefault(m => m.Email == email));

        /// <summary>The app's start-up IoC, pointed at the stand-in.</summary>
        public static void Initialize() => TestApp.Initialize();

        public static async Task<string> Register(string role = "Patient", string firstName = "Pat")
        {
            Initialize();
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            Assert.True(await TestApp.Resolve<IAccountService>().RegisterAsync(Lang, new RegisterModel
            {
                Username = email,
                Password = Password,
                MemberType = role,
                FirstName = firstName,
                LastName = "Test",
                HasConsentedOptional = true
            }));
            return email;
        }

        /// <summary>Starts and logs in as the app does (dictionary first; the IoC is then the member's); returns the user id.</summary>
        public static async Task<string> Login(string email, string password = Password)
        {
            Initialize();
            Assert.True(await TestApp.Resolve<IDictionaryItemService>().DownloadAndSaveAsync(Lang, Lang, true));
            var result = await TestApp.Resolve<IAccountService>().LoginAsync(Lang, new LoginModel { Username = email, Password = password });
            Assert.False(result.IsError, result.ErrorMessage);
            return result.ApiUsername;
        }

        public static async Task<(string Email, string UserId)> NewMember(string role = "Patient", string firstName = "Pat")
        {
            var email = await Register(role, firstName);
            return (email, await Login(email));
        }

        /// <summary>Waits for a background sync (started by the app without awaiting it) to reach the server.</summary>
        public static async Task<bool> Eventually(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                await Task.Delay(50);
            }
            return condition();
        }
    }
}
