// What a member records (readings, questionnaire answers, appointments, favourites, account links),
// through the app's IoC, against the API stand-in.
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Appointments;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Enum;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Xunit;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Api
{
    [Collection("App")]
    public class DataJobTests
    {
        [Fact]
        public async Task Readings_are_added_synced_and_deleted()
        {
            var (email, _) = await NewMember();
            var measurements = TestApp.Resolve<IMeasurementService>();
            measurements.Save(new[]
            {
                new MeasurementDataModel { MeasurementId = 1511, Value = 121 },
                new MeasurementDataModel { MeasurementId = 1512, Value = 79 }
            }, new DateTime(2026, 12, 1));

            await measurements.SyncAsync();

            Assert.Equal(new[] { 79.0, 121.0 }, Member(email).Measurements.Select(m => m.MeasurementValueInputted).OrderBy(v => v));
            measurements.SetIsDeleted(measurements.GetMeasurementDataByMeasurementId(1511).Single().Id);
            Assert.True(await Eventually(() => Member(email).Measurements.Count == 1));
            Assert.Empty(measurements.GetMeasurementDataByMeasurementId(1511));
        }

        [Fact]
        public async Task A_reading_changed_on_the_same_day_replaces_the_one_on_the_server()
        {
            var (email, _) = await NewMember();
            var measurements = TestApp.Resolve<IMeasurementService>();
            measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 80 } }, new DateTime(2026, 12, 2));
            await measurements.SyncAsync();

            measurements.Save(new[] { new MeasurementDataModel { MeasurementId = 1521, Value = 78.5 } }, new DateTime(2026, 12, 2));
            await measurements.SyncAsync();

            Assert.Equal(78.5, Member(email).Measurements.Single().MeasurementValueInputted);
            Assert.True(measurements.GetMeasurementDataByMeasurementId(1521).Single().IsSynced);
        }

        [Fact]
        public async Task Questionnaire_answers_are_sent_and_the_submissions_pulled()
        {
            var (email, _) = await NewMember();
            var questionnaires = TestApp.Resolve<IQuestionnaireService>();
            var qol = questionnaires.GetQuestionnaire(questionnaires.GetQolQuestionnaireId());
            var answers = qol.QuestionSections.SelectMany(s => s.Questions).Select(q => new QolAnswerModel { QuestionId = q.Id, Answer = 4 }).ToList();

            questionnaires.SaveAnswers(qol.Id, answers);
            await questionnaires.SyncAsync();

            var sent = Member(email).AnswerSets.Single();
            Assert.Equal((1601, 5), (sent.UmbracoQuestionnaireNodeId, sent.QuestionAnswers.Count));
            var pulled = questionnaires.GetQolMeasurementData().Single();
            Assert.Equal((sent.Id, 20.0), (pulled.Id, pulled.Value));
        }

        [Fact]
        public async Task Appointments_are_added_edited_and_deleted_on_the_server()
        {
            var (email, _) = await NewMember();
            var appointments = TestApp.Resolve<IAppointmentsService>();
            appointments.Save(new AppointmentModel { AppointmentDate = new DateTime(2027, 2, 3, 10, 0, 0), AppointmentTypeId = 1901, AppointmentLocationId = 1951 });
            await appointments.SyncWithServerAsync();

            var saved = appointments.GetAll().Single();
            Assert.Equal(("Consultation", "Hospital"), (saved.AppointmentType, saved.AppointmentLocation));
            saved.AppointmentTypeId = 1903;
            appointments.Save(saved);
            await appointments.SyncWithServerAsync();
            Assert.Equal(1903, Member(email).Appointments.Single().TypeId);

            appointments.SetIsDeleted(appointments.GetAll().Single().Id);
            Assert.True(await Eventually(() => Member(email).Appointments.Count == 0));
        }

        [Fact]
        public async Task Favourites_are_sent_and_pulled()
        {
            var (email, _) = await NewMember();

            Assert.True(await TestApp.Resolve<IArticlesService>().SetIsFavourite(Lang, 1101, true));
            Assert.True(Member(email).Favourites.ContainsKey(1101));

            Server(d => Member(email).Favourites[1305] = DateTime.UtcNow);
            await TestApp.Resolve<IQuoteService>().PullFromServerAsync(Lang);
            await TestApp.Resolve<IFavouritesService>().GetFromServer(Lang);
            Assert.Equal(1101, TestApp.Resolve<IArticlesService>().GetFavourites().Single().Id);
            Assert.Equal(1305, TestApp.Resolve<IQuoteService>().GetFavourites().Single().Id);
        }

        [Fact]
        public async Task A_link_is_requested_approved_and_removed_and_both_sides_see_it()
        {
            var carer = await Register("Carer", "Cara");
            await NewMember();
            var links = TestApp.Resolve<ILinkAccountService>();
            Assert.True(await links.CreateLink(Lang, new CreateLinkRequest { Email = carer, Name = "Cara" }));
            Assert.True(links.Get().IsMemberRequesting);

            await Login(carer);
            links = TestApp.Resolve<ILinkAccountService>();
            var pending = links.Get();
            Assert.Equal((EApprovalStatus.Pending, false, "Pat Test"), (pending.ApprovalStatus, pending.IsDataEntryEnabled, pending.OtherPartyMemberName));
            Assert.True(await links.ApproveLink(Lang, pending.LinkId));
            Assert.True(links.Get().IsDataEntryEnabled);

            Assert.True(await links.DeleteLink(pending.LinkId));
            Assert.Null(links.Get());
        }

        [Fact]
        public async Task An_invited_person_registers_into_the_pending_link_as_the_other_role()
        {
            await NewMember();
            var invited = Guid.NewGuid().ToString("N") + "@example.com";
            Assert.True(await TestApp.Resolve<ILinkAccountService>().CreateLink(Lang, new CreateLinkRequest { Email = invited, Name = "Ivy" }));
            var link = TestApp.Resolve<ILinkAccountService>().Get();
            Assert.True(link.OtherPartyIsPseudoMember);

            Assert.True(await TestApp.Resolve<IAccountService>().RegisterAsync(Lang, new Business.Models.RegisterModel
            {
                Username = invited, Password = Password, MemberType = "DirectCustomer", FirstName = "Ivy", LinkId = link.LinkId
            }));
            await Login(invited);

            var seen = TestApp.Resolve<ILinkAccountService>().Get();
            Assert.Equal((link.LinkId, false, EApprovalStatus.Pending), (seen.LinkId, seen.IsMemberRequesting, seen.ApprovalStatus));
            Assert.Equal("Carer", TestApp.Resolve<IUserService>().GetCurrentUser().Role);
        }

        [Fact]
        public async Task A_declined_link_shows_the_requester_its_banner_once()
        {
            var carer = await Register("Carer", "Cara");
            var (patient, _) = await NewMember();
            Assert.True(await TestApp.Resolve<ILinkAccountService>().CreateLink(Lang, new CreateLinkRequest { Email = carer, Name = "Cara" }));
            await Login(carer);
            Assert.True(await TestApp.Resolve<ILinkAccountService>().DeclineLink(Lang, TestApp.Resolve<ILinkAccountService>().Get().LinkId));

            await Login(patient);
            var links = TestApp.Resolve<ILinkAccountService>();
            var declined = links.Get();
            Assert.Equal((EApprovalStatus.Rejected, true), (declined.ApprovalStatus, declined.ShowRejectedNotificationMessage));
            Assert.True(await links.SetRejectedBannerShown(declined.LinkId));
            Assert.False(links.Get().ShowRejectedNotificationMessage);
        }
    }
}
