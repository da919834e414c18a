using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using Xunit;

namespace DallaVik.Tests
{
    // Token refresh through AccountClient.GetTokenAsync is left for the tests against the API
    // stand-in (stubs/DallaVikApi); here only the no-refresh path.
    [Collection("App")]
    public class ServiceRuleTests
    {
        [Fact]
        public async Task GetAuthTokenAsync_logs_out_when_there_is_nothing_to_refresh()
        {
            TestApp.InitializeForUser("no-account-user");
            var logouts = TestApp.LogoutCount;

            Assert.Equal("", await TestApp.Resolve<IAuthenticationService>().GetAuthTokenAsync());
            Assert.Equal(logouts + 1, TestApp.LogoutCount);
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
