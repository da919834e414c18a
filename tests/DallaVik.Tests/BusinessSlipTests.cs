// Sync slips of the business layer (backend.md §6, 5-13) that lost or blocked a member's data, and a
// failed guide download, through the app's IoC against the API stand-in.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Appointments;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Config;
using Xunit;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests
{
    [Collection("App")]
    public class BusinessSlipTests
    {
        /// <summary>Makes the server refuse (or accept again) the tokens the app holds for the member.</summary>
        private static void ServerAcceptsTokens(string userId, bool accepts) =>
            Server(d => d.AccessTokens.Where(t => t.MemberId.ToString() == userId).ToList().ForEach(t => t.Expires = DateTime.UtcNow.AddHours(accepts ? 1 : -1)));

        [Fact]
        public async Task A_refused_sync_keeps_local_appointments_and_answers_and_the_next_sync_sends_them()
        {
            var (email, userId) = await NewMember();
            var appointments = TestApp.Resolve<IAppointmentsService>();
            var questionnaires = TestApp.Resolve<IQuestionnaireService>();
            // Two local appointments. The second one's type, 1999, is one the server does not
            // know.
            appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 3, 4, 9, 0, 0), AppointmentTypeId = 1901, AppointmentLocationId = 1951 });
            appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 3, 5, 9, 0, 0), AppointmentTypeId = 1999, AppointmentLocationId = 1951 });
            var qol = questionnaires.GetQuestionnaire(questionnaires.GetQolQuestionnaireId());
            // Answers every question of the QoL questionnaire with 2.
            questionnaires.SaveAnswers(qol.Id, qol.QuestionSections.SelectMany(s => s.Questions).Select(q => new QolAnswerModel { QuestionId = q.Id, Answer = 2 }).ToList());

            // Both syncs run while the server refuses the member's tokens, which the app still
            // holds as valid.
            ServerAcceptsTokens(userId, false);
            await appointments.SyncWithServerAsync();
            await questionnaires.SyncAsync();
            // Tokens are accepted again, with an expiry an hour ahead, so the second pair of syncs
            // can send what the refused pair kept.
            ServerAcceptsTokens(userId, true);
            await appointments.SyncWithServerAsync();
            await questionnaires.SyncAsync();

            // Only the known-type appointment reaches the server.
            Assert.Single(Member(email).Appointments);
            Assert.Equal(2, appointments.GetAll().Count()); // the one with a type the server does not know stays here
            // A single answer set: the refused attempt neither lost the answers nor caused them to
            // be sent twice.
            Assert.Single(Member(email).AnswerSets);
        }

        /// <summary>Answers every DELETE with 503, as a server briefly down would, and hands the rest on.</summary>
        private class RefusingDeletes : DelegatingHandler
        {
            public RefusingDeletes() : base(new HttpClientHandler()) { }

            /// <summary>
            /// The 503 response carries the request in RequestMessage, as a response from a real
            /// handler does.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                request.Method == HttpMethod.Delete ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.ServiceUnavailable) { RequestMessage = request }) : base.SendAsync(request, cancellationToken);
        }

        [Fact]
        public async Task A_refused_delete_and_records_saved_during_a_sync_wait_for_the_next_sync()
        {
            var (email, _) = await NewMember();
            var measurements = TestApp.Resolve<IMeasurementService>();
            var appointments = TestApp.Resolve<IAppointmentsService>();
            // Saved two days ago and synced, so the reading exists on the server before it is
            // marked deleted.
            measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 80 } }, DateTime.Today.AddDays(-2));
            appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 3, 4, 9, 0, 0), AppointmentTypeId = 1901, AppointmentLocationId = 1951 });
            await measurements.SyncAsync();
            var api = TestApp.Resolve<ApiConfig>();
            var client = api.HttpClient;
            // Swaps the HttpClient on the shared ApiConfig for one that refuses DELETEs, with the
            // same base address. The original client is kept so it can be put back later.
            api.HttpClient = new HttpClient(new RefusingDeletes()) { BaseAddress = client.BaseAddress };
            // Marks the stored reading deleted directly in the repository, so the next sync tries
            // a DELETE and gets 503.
            TestApp.Resolve<IMeasurementDataRepository>().SetIsDeleted(measurements.GetMeasurementDataByMeasurementId(1521).Single().Id, true);

            Task readings, visits;
            lock (Api.ApiServer.Api.Store.Lock) // the server waits for it, so both syncs have read what to send before the saves below
            {
                readings = measurements.SyncAsync();
                visits = appointments.SyncWithServerAsync();
                // Saved while both syncs are in flight: a new reading for the same id today and a
                // second appointment.
                measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 79 } }, DateTime.Today);
                appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 3, 5, 9, 0, 0), AppointmentTypeId = 1901, AppointmentLocationId = 1951 });
            }
            // After the lock is released both syncs finish. The records saved during them, the 79
            // reading and both appointments, are still held locally.
            await Task.WhenAll(readings, visits);
            Assert.Equal(79, measurements.GetMeasurementDataByMeasurementId(1521).Single().Value);
            Assert.Equal(2, appointments.GetAll().Count());

            // With the original client back, the next syncs send the refused delete and the
            // records saved during the earlier sync.
            api.HttpClient = client;
            await measurements.SyncAsync();
            await appointments.SyncWithServerAsync();
            // The server ends with only the 79 reading, because the deleted one is gone.
            Assert.Equal(79, Member(email).Measurements.Single().MeasurementValueInputted);
            Assert.Equal(2, Member(email).Appointments.Count);
        }

        [Fact]
        public async Task A_guide_download_that_fails_reports_no_file()
        {
            // InitializeForUser sets up the IoC for a user id with no login, which is enough for
            // the guide download.
            TestApp.InitializeForUser("guide-user");
            // Points the website at a loopback address where the download is expected to fail.
            TestApp.Resolve<ApiConfig>().WebsiteUrl = "http://127.0.0.1:1/";
            // The callback's argument becomes the result of done.Task.
            var done = new TaskCompletionSource<string>();

            TestApp.Resolve<IAppointmentsService>().DownloadAppointmentGuide(done.SetResult);

            // If the callback never runs, the ten-second delay wins, and Assert.Same fails instead
            // of hanging the test.
            Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(10000)));
            Assert.Null(await done.Task);
        }

        [Fact]
        public async Task Without_a_token_the_stored_questionnaires_and_article_are_kept()
        {
            var (_, userId) = await NewMember();
            var articles = TestApp.Resolve<IArticlesService>();
            var questionnaires = TestApp.Resolve<IQuestionnaireService>();
            // Fetched once while the member still holds a token, so the article is stored locally.
            var title = (await articles.GetArticle(1101)).Title;

            // Removes the stored account, and with it the tokens, for this user.
            await TestApp.Resolve<IAccountStoreHelper>().DeleteAccountAsync(userId);

            // The ?. turns a missing article into a failed equality rather than a
            // NullReferenceException.
            Assert.Equal(title, (await articles.GetArticle(1101))?.Title);
            // Without a token, the questionnaire download reports failure and keeps the stored
            // questionnaire id 1601.
            Assert.False(await questionnaires.SaveFromServerAsync(Lang));
            Assert.Equal(1601, questionnaires.GetQolQuestionnaireId());
        }

        [Fact]
        public async Task A_profile_change_waits_through_a_refused_push_and_a_consent_change_and_refused_terms_are_not_accepted()
        {
            var (email, userId) = await NewMember();
            var users = TestApp.Resolve<IUserService>();
            // The server now says the profile is complete, and the next sync only pulls that
            // change.
            Server(d => Member(email).ProfileSetupComplete = true);
            await users.SyncAsync(Lang);
            Assert.True(users.GetCurrentUser().IsSynced); // a pure pull leaves nothing to send

            var user = users.GetCurrentUser();
            user.FirstName = "Robin";
            // The name change is stored locally. The sync that follows is refused, so the change
            // must wait for the next one.
            users.UpdateUser(user);
            ServerAcceptsTokens(userId, false);
            await users.SyncAsync(Lang);
            // Accepting the terms is also refused while the tokens are refused.
            Assert.False(await TestApp.Resolve<IAccountService>().AcceptLatestTerms(Lang, true));
            ServerAcceptsTokens(userId, true);
            // The consent change is sent before the user sync that finally pushes the new name.
            await users.SyncConsent(false, Lang);
            await users.SyncAsync(Lang);

            Assert.Equal(("Robin", false), (Member(email).FirstName, Member(email).DataResearchConsented));
        }

        [Fact]
        public async Task A_module_sync_keeps_playback_positions_and_the_downloading_flag()
        {
            await NewMember();
            var modules = TestApp.Resolve<IMindfulnessModuleService>();
            // Sets the seek position to 4, the highest played position to 5 and the downloading
            // flag, all on audio 1211 of module 1201.
            modules.UpdateCurrentPosition(1201, 1211, 4);
            modules.UpdateMaxPlayingPosition(1201, 1211, 5);
            modules.SetDownloading(1201, 1211, true);
            // Counted before the sync, so the assertion below shows the sync added no duplicate
            // modules.
            var count = modules.GetAllMindfulnessModules().Count();

            await modules.SyncWithServerAsync(Lang);

            // Single also checks that exactly one module has this media id after the sync.
            var audio = modules.GetAllMindfulnessModules().Single(m => m.AudioFileMeta.MediaId == 1211).AudioFileMeta;
            Assert.Equal((4, 5, true), (audio.SeekPosition, audio.MaxPlayingPosition, audio.IsDownloading));
            Assert.Equal(count, modules.GetAllMindfulnessModules().Count());
        }

        [Fact]
        public async Task A_quote_favourite_the_server_refused_is_sent_by_the_next_foreground_sync()
        {
            var (email, userId) = await NewMember();
            var quotes = TestApp.Resolve<IQuoteService>();
            // The favourite is set while the server refuses the tokens, so the server does not
            // record it then.
            ServerAcceptsTokens(userId, false);
            await quotes.SetIsFavourite(Lang, 1301, true);
            ServerAcceptsTokens(userId, true);

            // The foreground sync is expected to send the favourite that was kept back.
            await TestApp.Resolve<ISyncService>().ForegroundSync(Lang);

            Assert.True(Member(email).Favourites.ContainsKey(1301));
            // The favourite also survives locally, once only.
            Assert.Equal(1301, quotes.GetFavourites().Single().Id);
        }
    }
}
