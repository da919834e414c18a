/*
 * Tests two business-layer rules against the container that TestApp builds. Asking for an auth
 * token with no stored account must return an empty string and trigger exactly one logout. A QoL
 * chart point must keep the instant of an answer set that was dated with a non-UTC offset. Both
 * tests share TestApp's static state, so they run in the non-parallel "App" collection.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Business.Helpers.Measurement.Interfaces;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Entities;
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
            // LogoutCount is static and never reset, so the count is read first and the assertion
            // checks a delta of one.
            var logouts = TestApp.LogoutCount;

            Assert.Equal("", await TestApp.Resolve<IAuthenticationService>().GetAuthTokenAsync());
            Assert.Equal(logouts + 1, TestApp.LogoutCount);
        }

        [Fact]
        public void A_qol_chart_point_is_at_the_moment_of_an_answer_set_stored_with_an_offset()
        {
            TestApp.Initialize();
            var taken = new DateTimeOffset(2026, 12, 2, 10, 0, 0, TimeSpan.FromHours(2));
            // With empty sections and answers, the single answer set's date is the only input the
            // test varies.
            var questionnaire = new QolQuestionnaireModel { QuestionSections = new QolQuestionSectionModel[0], Answers = new QuestionnaireAnswerModel[0] };

            var point = TestApp.Resolve<IQolChartModelBuilder>().GetMeasurementGroupModel(questionnaire,
                new[] { new QolAnswerSet { DateCreated = taken, DateModified = taken } }).Measurements.Single().DataPoints.Single();

            // Here 10:00 at +02:00 is 08:00 UTC; comparing both sides in UTC checks the instant,
            // not how point.Date stores its offset.
            Assert.Equal(taken.UtcDateTime, point.Date.ToUniversalTime());
        }
    }
}
