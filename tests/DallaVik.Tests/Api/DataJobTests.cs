// What the business layer does with a member's records that no screen test sees (a reading replaced on the same day,
// favourites pulled, a declined link's banner), through the app's IoC, against the API stand-in.
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Data.Enum;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Xunit;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Api
{
    /// <summary>
    /// In the "App" collection, so these tests run one at a time against the shared TestApp IoC and
    /// server.
    /// </summary>
    [Collection("App")]
    public class DataJobTests
    {
        [Fact]
        public async Task A_reading_changed_on_the_same_day_replaces_the_one_on_the_server()
        {
            var (email, _) = await NewMember();
            var measurements = TestApp.Resolve<IMeasurementService>();
            // The first reading, 80, is saved for a fixed day and synced.
            measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 80 } }, new DateTime(2026, 12, 2));
            await measurements.SyncAsync();

            // Same measurement id and same day with a new value. Single on the server list throws
            // if the sync added a second reading instead of replacing the first.
            measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 78.5 } }, new DateTime(2026, 12, 2));
            await measurements.SyncAsync();

            Assert.Equal(78.5, Member(email).Measurements.Single().MeasurementValueInputted);
            // Locally there is still just one reading for the id, and it is marked synced.
            Assert.True(measurements.GetMeasurementDataByMeasurementId(1521).Single().IsSynced);
        }

        [Fact]
        public async Task Favourites_are_sent_and_pulled()
        {
            var (email, _) = await NewMember();

            // The server keeps favourites keyed by content id, so ContainsKey checks that article
            // 1101 arrived.
            Assert.True(await TestApp.Resolve<IArticlesService>().SetIsFavourite(Lang, 1101, true));
            Assert.True(Member(email).Favourites.ContainsKey(1101));

            // Adds a quote favourite directly on the server. Member is called inside Server, and
            // the lock is reentrant for the same thread, so the nested call does not deadlock.
            Server(d => Member(email).Favourites[1305] = DateTime.UtcNow);
            // Quotes are pulled before the favourites are fetched. The test expects exactly one
            // article favourite, 1101, and one quote favourite, 1305.
            await TestApp.Resolve<IQuoteService>().PullFromServerAsync(Lang);
            await TestApp.Resolve<IFavouritesService>().GetFromServer(Lang);
            Assert.Equal(1101, TestApp.Resolve<IArticlesService>().GetFavourites().Single().Id);
            Assert.Equal(1305, TestApp.Resolve<IQuoteService>().GetFavourites().Single().Id);
        }

        [Fact]
        public async Task A_declined_link_shows_the_requester_its_banner_once()
        {
            var carer = await Register("Carer", "Cara");
            var (patient, _) = await NewMember();
            // The patient is logged in here, so the patient is the requester and the carer's
            // address is the one invited.
            Assert.True(await TestApp.Resolve<ILinkAccountService>().CreateLink(Lang, new CreateLinkRequest { Email = carer, Name = "Cara" }));
            // Logging in as the carer replaces the IoC, so Get returns the carer's pending link,
            // which is then declined.
            await Login(carer);
            Assert.True(await TestApp.Resolve<ILinkAccountService>().DeclineLink(Lang, TestApp.Resolve<ILinkAccountService>().Get().LinkId));

            // Logging in again as the patient runs the login sync, which brings back the declined
            // link.
            await Login(patient);
            var links = TestApp.Resolve<ILinkAccountService>();
            var declined = links.Get();
            Assert.Equal((EApprovalStatus.Rejected, true), (declined.ApprovalStatus, declined.ShowRejectedNotificationMessage));
            Assert.True(await links.SetRejectedBannerShown(declined.LinkId));
            // Once SetRejectedBannerShown succeeds, the flag is false, so the banner appears only
            // once.
            Assert.False(links.Get().ShowRejectedNotificationMessage);
        }
    }
}
