// Sync slips of the business layer (backend.md §6, 5-13) that lost or blocked a member's data, through
// the app's IoC against the API stand-in.
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Appointments;
using DallaVik.Business.Models.Qol;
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
            appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 3, 4, 9, 0, 0), AppointmentTypeId = 1901, AppointmentLocationId = 1951 });
            appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 3, 5, 9, 0, 0), AppointmentTypeId = 1999, AppointmentLocationId = 1951 });
            var qol = questionnaires.GetQuestionnaire(questionnaires.GetQolQuestionnaireId());
            questionnaires.SaveAnswers(qol.Id, qol.QuestionSections.SelectMany(s => s.Questions).Select(q => new QolAnswerModel { QuestionId = q.Id, Answer = 2 }).ToList());

            ServerAcceptsTokens(userId, false);
            await appointments.SyncWithServerAsync();
            await questionnaires.SyncAsync();
            ServerAcceptsTokens(userId, true);
            await appointments.SyncWithServerAsync();
            await questionnaires.SyncAsync();

            Assert.Single(Member(email).Appointments);
            Assert.Equal(2, appointments.GetAll().Count()); // the one with a type the server does not know stays here
            Assert.Single(Member(email).AnswerSets);
        }

        [Fact]
        public async Task Without_a_token_the_stored_questionnaires_and_article_are_kept()
        {
            var (_, userId) = await NewMember();
            var articles = TestApp.Resolve<IArticlesService>();
            var questionnaires = TestApp.Resolve<IQuestionnaireService>();
            var title = (await articles.GetArticle(1101)).Title;

            await TestApp.Resolve<IAccountStoreHelper>().DeleteAccountAsync(userId);

            Assert.Equal(title, (await articles.GetArticle(1101))?.Title);
            Assert.False(await questionnaires.SaveFromServerAsync(Lang));
            Assert.Equal(1601, questionnaires.GetQolQuestionnaireId());
        }

        [Fact]
        public async Task A_profile_change_waits_through_a_refused_push_and_a_consent_change_and_refused_terms_are_not_accepted()
        {
            var (email, userId) = await NewMember();
            var users = TestApp.Resolve<IUserService>();
            Server(d => Member(email).ProfileSetupComplete = true);
            await users.SyncAsync(Lang);
            Assert.True(users.GetCurrentUser().IsSynced); // a pure pull leaves nothing to send

            var user = users.GetCurrentUser();
            user.FirstName = "Robin";
            users.UpdateUser(user);
            ServerAcceptsTokens(userId, false);
            await users.SyncAsync(Lang);
            Assert.False(await TestApp.Resolve<IAccountService>().AcceptLatestTerms(Lang, true));
            ServerAcceptsTokens(userId, true);
            await users.SyncConsent(false, Lang);
            await users.SyncAsync(Lang);

            Assert.Equal(("Robin", false), (Member(email).FirstName, Member(email).DataResearchConsented));
        }

        [Fact]
        public async Task A_module_sync_keeps_playback_positions_and_the_downloading_flag()
        {
            await NewMember();
            var modules = TestApp.Resolve<IMindfulnessModuleService>();
            modules.UpdateCurrentPosition(1201, 1211, 4);
            modules.UpdateMaxPlayingPosition(1201, 1211, 5);
            modules.SetDownloading(1201, 1211, true);
            var count = modules.GetAllMindfulnessModules().Count();

            await modules.SyncWithServerAsync(Lang);

            var audio = modules.GetAllMindfulnessModules().Single(m => m.AudioFileMeta.MediaId == 1211).AudioFileMeta;
            Assert.Equal((4, 5, true), (audio.SeekPosition, audio.MaxPlayingPosition, audio.IsDownloading));
            Assert.Equal(count, modules.GetAllMindfulnessModules().Count());
        }

        [Fact]
        public async Task A_quote_favourite_the_server_refused_is_sent_by_the_next_foreground_sync()
        {
            var (email, userId) = await NewMember();
            var quotes = TestApp.Resolve<IQuoteService>();
            ServerAcceptsTokens(userId, false);
            await quotes.SetIsFavourite(Lang, 1301, true);
            ServerAcceptsTokens(userId, true);

            await TestApp.Resolve<ISyncService>().ForegroundSync(Lang);

            Assert.True(Member(email).Favourites.ContainsKey(1301));
            Assert.Equal(1301, quotes.GetFavourites().Single().Id);
        }
    }
}
