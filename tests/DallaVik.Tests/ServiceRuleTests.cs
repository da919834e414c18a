using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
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
    }
}
