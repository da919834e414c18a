// Account jobs of the business layer that no screen test sees (the dictionary, the login sync, tokens, logout on the
// server), through the app's IoC, against the API stand-in.
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.ServiceAccess.Interfaces;
using Xunit;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Api
{
    /// <summary>
    /// Shares the "App" collection with the other test classes, so xUnit runs them one after
    /// another. They all use the one static TestApp IoC and the single server that ApiServer
    /// starts. Each test resets or replaces that IoC by initializing or logging in, and so never
    /// sees a member left behind by an earlier test.
    /// </summary>
    [Collection("App")]
    public class AccountJobTests
    {
        [Fact]
        public async Task Dictionary_is_downloaded_in_the_culture_asked_with_the_core_pages()
        {
            // Resets to the app's start-up IoC before resolving, so the dictionary service is not
            // bound to a member who logged in during an earlier test.
            Initialize();
            var dictionary = TestApp.Resolve<IDictionaryItemService>();

            // Asks for en-GB with en-US as the second culture. The call must report success, and
            // the keys read below must then come back from Get.
            Assert.True(await dictionary.DownloadAndSaveAsync("en-GB", "en-US", true));

            Assert.Equal("Favorite quotes", dictionary.Get("FavourtiesQuoteTitleText"));
            Assert.Equal("Log in", dictionary.Get("LoginButtonText"));
            // Get returns strings, so the page node id is compared as text. The same 1001 is the
            // node that the screen tests open as the terms page.
            Assert.Equal("1001", dictionary.Get("TermsAndConditionsPageNodeId"));
        }

        [Fact]
        public async Task Register_creates_the_member_with_role_and_consents()
        {
            // Register initializes, asserts that RegisterAsync succeeded and returns a fresh
            // random address, so this member is new on the shared server.
            var email = await Register("Carer", "Cara");

            var member = Member(email);
            // Register always sends HasConsentedOptional = true, and the test expects it to arrive
            // on the server as DataResearchConsented. The tuple checks all three fields in one
            // assertion.
            Assert.Equal(("Carer", "Cara", true), (member.Role, member.FirstName, member.DataResearchConsented));
        }

        [Fact]
        public async Task Login_stores_tokens_creates_the_user_and_syncs_the_content()
        {
            // NewMember registers and then logs in as the app does, so from here the IoC is this
            // member's. The services below read what the login sync stored.
            var (email, userId) = await NewMember();

            // The token is looked up by the user id that Login returned, which is the account's
            // ApiUsername.
            Assert.NotEmpty(TestApp.Resolve<IAccountStoreHelper>().GetAuthToken(userId));
            var user = TestApp.Resolve<IUserService>().GetCurrentUser();
            Assert.Equal((email, "Patient", "Pat"), (user.EmailAddress, user.Role, user.FirstName));
            Assert.Equal(3, TestApp.Resolve<IArticlesService>().GetRecommendedArticlesMeta().Count());
            Assert.Equal(2, TestApp.Resolve<IMindfulnessModuleService>().GetRecommended().Count());
            Assert.Equal("Be gentle with yourself; you are doing the best you can.", TestApp.Resolve<IQuoteService>().GetLatest().Text);
            var questionnaires = TestApp.Resolve<IQuestionnaireService>();
            Assert.Equal((1601, 1651), (questionnaires.GetQolQuestionnaireId(), questionnaires.GetHlqQuestionnaireId()));
            Assert.Equal(2, TestApp.Resolve<IMeasurementService>().GetAllMeasurementGroups().Count());
            Assert.Equal(5, TestApp.Resolve<IInterestsService>().GetPossibleInterests().Count());
            Assert.Equal(4, TestApp.Resolve<IAppointmentsService>().GetAppointmentDataModel().AppointmentTypes.Count());
            Assert.True(TestApp.Resolve<IFeaturesService>().IsProfileSetupHlqEnabled());
            // A new member has no link. The pull still reports success, and it leaves Get null
            // rather than an empty link.
            Assert.True(await TestApp.Resolve<ILinkAccountService>().PullFromServerAsync());
            Assert.Null(TestApp.Resolve<ILinkAccountService>().Get());
        }

        [Fact]
        public async Task An_expired_token_is_refreshed_and_a_refused_refresh_logs_out()
        {
            var (email, userId) = await NewMember();
            var store = TestApp.Resolve<IAccountStoreHelper>();
            var auth = TestApp.Resolve<IAuthenticationService>();
            // Keeps the real refresh token but stores a stale access token that expired a second
            // ago, so the next GetAuthTokenAsync has to refresh it.
            store.UpdateAccountStore(userId, "stale", store.GetRefreshToken(userId), DateTime.UtcNow.AddSeconds(-1));
            // Read before the refused refresh, so the assertion counts only the logout that this
            // test causes.
            var logouts = TestApp.LogoutCount;

            var fresh = await auth.GetAuthTokenAsync();
            // The refreshed token must be one the server has issued to this same member. The check
            // reads the server's state under its lock.
            Assert.True(Server(d => d.AccessTokens.Any(t => t.Value == fresh && t.MemberId.ToString() == userId)));

            // With the member's refresh tokens gone from the server, the next refresh is refused.
            Server(d => d.RefreshTokens.RemoveAll(t => t.MemberId.ToString() == userId));
            store.UpdateAccountStore(userId, fresh, store.GetRefreshToken(userId), DateTime.UtcNow.AddSeconds(-1));
            // A refused refresh yields an empty token and exactly one logout.
            Assert.Equal("", await auth.GetAuthTokenAsync());
            Assert.Equal(logouts + 1, TestApp.LogoutCount);
        }

        [Fact]
        public async Task Calls_at_the_same_time_reach_the_server_each_with_its_own_token()
        {
            var ann = await Register(firstName: "Ann");
            var (bob, _) = await NewMember(firstName: "Bob");
            // Logs both members in straight through IAccountClient, so two valid tokens are held
            // at once. Task.WhenAll keeps the order of its inputs, so tokens[0] is Ann's and
            // tokens[1] is Bob's.
            var tokens = await Task.WhenAll(new[] { ann, bob }.Select(async e => (await TestApp.Resolve<IAccountClient>().LoginAsync(e, Password)).Response.AccessToken));
            var users = TestApp.Resolve<IUserClient>();

            for (var round = 0; round < 300; round++)
            {
                // Forty calls run on the thread pool at once, with even indexes using Ann's token
                // and odd ones Bob's. For example, i = 3 uses tokens[1] and must get "Bob" back.
                // Three hundred rounds make it likely that calls overlap, so one call's token must
                // never reach another call's answer.
                var profiles = await Task.WhenAll(Enumerable.Range(0, 40).Select(i => Task.Run(() => users.GetProfile(tokens[i % 2]))));
                Assert.Equal(Enumerable.Range(0, 40).Select(i => i % 2 == 0 ? "Ann" : "Bob"), profiles.Select(p => p.FirstName));
            }
        }

        [Fact]
        public async Task A_token_expired_on_the_server_keeps_unsent_readings()
        {
            var (email, userId) = await NewMember();
            // Expires the member's tokens on the server only. The app's stored expiry is
            // unchanged, so the app still sends the token and the server refuses it.
            Server(d => d.AccessTokens.Where(t => t.MemberId.ToString() == userId).ToList().ForEach(t => t.Expires = DateTime.UtcNow.AddSeconds(-1)));
            var measurements = TestApp.Resolve<IMeasurementService>();
            measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 70 } }, DateTime.Today);

            await measurements.SyncAsync();

            // No reading reached the server. Locally the reading stays unsynced, so a later sync
            // can still send it.
            Assert.Empty(Member(email).Measurements);
            Assert.False(measurements.GetMeasurementDataByMeasurementId(1521).Single().IsSynced);
        }

        [Fact]
        public async Task Logout_drops_the_tokens_here_and_on_the_server()
        {
            var (_, userId) = await NewMember();
            var accounts = TestApp.Resolve<IAccountService>();

            // LogoutOnApi is not awaited. Eventually polls up to 100 times at 50 ms, about five
            // seconds, until the server has dropped the refresh tokens.
            accounts.LogoutOnApi();
            Assert.True(await Eventually(() => !Server(d => d.RefreshTokens.Any(t => t.MemberId.ToString() == userId))));
            Assert.True(await accounts.LogoutAsync(userId));

            // After the local logout, the store holds no refresh token for the user.
            Assert.Null(TestApp.Resolve<IAccountStoreHelper>().GetRefreshToken(userId));
        }
    }
}
