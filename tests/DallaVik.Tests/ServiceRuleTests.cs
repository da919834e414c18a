using System;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using Xunit;

namespace DallaVik.Tests
{
    // Token refresh through AccountClient.GetTokenAsync is left for the tests against the API
    // stand-in (stubs/DallaVikApi); here only the store's expiry rule and the no-refresh path.
    [Collection("App")]
    public class ServiceRuleTests
    {
        [Fact]
        public void An_expired_token_is_not_handed_out_but_its_refresh_token_is()
        {
            TestApp.Initialize();
            var store = TestApp.Resolve<IAccountStoreHelper>();
            store.CreateAccount("expiry-user", "token-1", "refresh-1", DateTime.UtcNow.AddMinutes(5));
            Assert.Equal("token-1", store.GetAuthToken("expiry-user"));

            store.UpdateAccountStore("expiry-user", "token-2", "refresh-2", DateTime.UtcNow.AddSeconds(-1));

            Assert.Equal("", store.GetAuthToken("expiry-user"));
            Assert.Equal("refresh-2", store.GetRefreshToken("expiry-user"));
        }

        [Fact]
        public async Task GetAuthTokenAsync_returns_the_stored_token_while_it_is_valid()
        {
            TestApp.InitializeForUser("token-user");
            TestApp.Resolve<IAccountStoreHelper>().CreateAccount("token-user", "valid-token", "refresh", DateTime.UtcNow.AddHours(1));
            var logouts = TestApp.LogoutCount;

            Assert.Equal("valid-token", await TestApp.Resolve<IAuthenticationService>().GetAuthTokenAsync());
            Assert.Equal(logouts, TestApp.LogoutCount);
        }

        [Fact]
        public async Task GetAuthTokenAsync_logs_out_when_there_is_nothing_to_refresh()
        {
            TestApp.InitializeForUser("no-account-user");
            var logouts = TestApp.LogoutCount;

            Assert.Equal("", await TestApp.Resolve<IAuthenticationService>().GetAuthTokenAsync());
            Assert.Equal(logouts + 1, TestApp.LogoutCount);
        }

        [Fact]
        public async Task A_favourite_that_cannot_be_posted_stays_local_and_unsynced()
        {
            TestApp.InitializeForUser("favourite-user");
            TestApp.Resolve<IAccountStoreHelper>().CreateAccount("favourite-user", "not-a-server-token", "refresh", DateTime.UtcNow.AddHours(1));
            var quotes = TestApp.Resolve<IQuoteRepository>();
            quotes.AddOrUpdate(new Quote { Id = 3, IsSynced = true });

            await TestApp.Resolve<IQuoteService>().SetIsFavourite("en", 3, true);

            Assert.True(quotes.GetById(3).IsFavourite);
            Assert.False(quotes.GetById(3).IsSynced);
        }

        [Fact]
        public async Task Dictionary_keys_are_case_insensitive_and_a_missing_key_reads_as_itself()
        {
            TestApp.Initialize();
            await TestApp.Resolve<IDictionaryItemRepository>().InsertDictionary(new[] { new DictionaryItem { Key = "TermsAndConditionsPageTitle", Text = "Terms" } });
            var dictionary = TestApp.Resolve<IDictionaryItemService>();

            Assert.Equal("Terms", dictionary.Get("termsandconditionspagetitle"));
            Assert.Equal("MissingKey", dictionary.Get("MissingKey"));
        }

        [Fact]
        public void The_add_patient_step_follows_the_link_account_switch()
        {
            TestApp.InitializeForUser("features-user");
            var features = TestApp.Resolve<IFeaturesService>();
            Assert.False(features.IsProfileSetupAddPatientEnabled());

            TestApp.Resolve<IFeaturesRepository>().AddOrUpdate(new Features { IsProfileSetupLinkAccountEnabled = true });

            Assert.True(features.IsProfileSetupAddPatientEnabled());
        }
    }
}
