// My Data on the device stand-in, after logging in as a new member would: readings added from the add menu, the My
// Data tab, the review chart, the reading history, the QoL and HLQ questionnaires, past submissions and reminders.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.Widget;
using DallaVik.Device;
using DallaVik.Droid.UI;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVikApi;
using Xunit;
using static DallaVik.Tests.Device.Devices;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Device
{
    /// <summary>
    /// The "App" collection runs these tests serially, which matters because one of them sets the
    /// process-wide DALLAVIK_LOCALE variable.
    /// </summary>
    [Collection("App")]
    public class MyDataScreenTests
    {
        /// <summary>
        /// These node ids tie server records to the weight measurement and the QoL questionnaire.
        /// </summary>
        const int WeightNodeId = 1521, QolNodeId = 1601;

        /// <summary>
        /// It builds a seed action that adds one weight per (days ago, value) pair, each at noon
        /// UTC on that day. Noon keeps the local calendar day the same in time zones up to 12 hours
        /// from UTC, so chart labels match Day(n).
        /// </summary>
        static Action<Member> Weights(params (int DaysAgo, double Value)[] readings) => m =>
            m.Measurements.AddRange(readings.Select(r => new MeasurementEntry { Id = Tests.Api.ApiServer.Api.Store.NewId(), MeasurementNodeId = WeightNodeId, MeasurementValueInputted = r.Value,
                MeasurementDate = DateTime.UtcNow.Date.AddDays(-r.DaysAgo).AddHours(12), DateUpdated = DateTime.UtcNow }));

        /// <summary>
        /// This is the dd/MM form used by chart point labels. For example, Day(3) is the day three
        /// days before today.
        /// </summary>
        static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("dd/MM", CultureInfo.InvariantCulture);

        /// <summary>The row number of the first list row whose text holds `text`.</summary>
        static int Row(string screen, string text)
        {
            // Row stays -1 until the first "[n]" marker. A match found before any marker therefore
            // returns -1, the same as no match.
            var row = -1;
            foreach (var line in screen.Split('\n'))
            {
                var m = Regex.Match(line, @"^\s*\[(\d+)\]");
                // A marker line only updates the current row; its own text is not searched. For
                // example, "[0]" followed by a line holding "80" gives 0.
                if (m.Success) row = int.Parse(m.Groups[1].Value);
                else if (line.Contains(text)) return row;
            }
            return -1;
        }

        /// <summary>Runs a command that passes through the success screen (shown for two seconds); gives its title and subtitle.</summary>
        static string ThroughSuccess(DeviceSession device, string command)
        {
            // A background thread watches the top activity every 10 ms while the command and the
            // wait run. The success screen closes by itself, so it has to be captured while it is
            // on top.
            AddDataSuccessActivity seen = null;
            var done = false;
            var watch = new Thread(() =>
            {
                while (!done && seen == null)
                {
                    // An ArgumentException while reading TopActivity is ignored, and the poll
                    // simply tries again.
                    try { seen = Android.App.Device.TopActivity as AddDataSuccessActivity; } catch (ArgumentException) { }
                    Thread.Sleep(10);
                }
            });
            watch.Start();
            device.Run(command);
            // Waiting 2500 ms outlasts the two-second success screen, so the device is back on the
            // next screen when this returns.
            device.Run("wait 2500");
            done = true;
            // Joining after setting done means the watcher has stopped, so seen is final before it
            // is checked.
            watch.Join();
            Assert.NotNull(seen);
            // The captured activity's title and subtitle are joined as "title | subtitle", the
            // form the assertions expect.
            return seen.FindViewById<TextView>(Resource.Id.measurement_add_success_title_txt).Text + " | "
                + seen.FindViewById<TextView>(Resource.Id.measurement_add_success_subtitle_txt).Text;
        }

        static void AddWeight(DeviceSession device, string value, int daysAgo = 0)
        {
            device.Run("tap my_data_add_data_fab");
            // The second overlay cell is the weight entry. A date is only picked for past
            // readings, and the field's default is used otherwise.
            device.Run("tap overlay_cell_title#1");
            if (daysAgo > 0)
            {
                device.Run("tap add_reading_date_field");
                device.Run("dialog positive " + DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            device.Run("type field_value_text " + value);
            // Every save must pass through a success screen titled Weight.
            Assert.StartsWith("Weight |", ThroughSuccess(device, "tap button"));
        }

        // ---- readings ----

        [Fact]
        public async Task The_add_menu_refuses_an_empty_a_badly_formed_and_an_out_of_range_value_then_saves_with_a_success_screen()
        {
            var (device, _, email) = await Dashboard();
            using var _d = device;
            device.Run("tap my_data_add_data_fab");

            // With no value typed, Save starts disabled.
            Assert.Contains("button Button \"Save\" [disabled]", device.Run("tap overlay_cell_title#1"));
            Assert.Contains("button Button \"Save\" [disabled]", device.Run("type field_value_text abc"));
            // The field filters what is typed: "7.2.5x" keeps its digits and first decimal point,
            // giving "7.25".
            Assert.Contains("field_value_text EditText \"7.25\"", device.Run("type field_value_text 7.2.5x"));
            device.Run("type field_value_text 500");
            // Save stays tappable for a well-formed value, and range errors appear only on saving:
            // 500 is above the 300 maximum.
            Assert.Contains("field_error TextView \"The value must be 300 or less\"", device.Run("tap button"));
            device.Run("type field_value_text .");
            // A lone "." is treated as below the 20 minimum, not as a format error.
            Assert.Contains("field_error TextView \"The value must be 20 or more\"", device.Run("tap button"));
            device.Run("type field_value_text 72.12345");
            Assert.Equal("Weight | Your data has been saved.", ThroughSuccess(device, "tap button"));
            // 72.12345 reaches the server with four decimal places, as 72.1234.
            Assert.True(await Eventually(() => Member(email).Measurements.Any(r => r.MeasurementValueInputted == 72.1234)));
        }

        [Fact]
        public async Task A_reading_typed_with_the_keyboards_decimal_point_is_saved_as_typed_in_a_comma_locale()
        {
            // de-DE uses a comma as the decimal separator. The finally block clears the variable
            // so the other tests in the collection run with the default locale.
            Environment.SetEnvironmentVariable("DALLAVIK_LOCALE", "de-DE");
            try
            {
                var (device, _, email) = await Dashboard();
                using var _d = device;
                AddWeight(device, "72.5");
                // The "72.5" typed with a point must arrive as 72.5, not as 725 or as a rejected
                // value.
                Assert.True(await Eventually(() => Member(email).Measurements.Any(r => r.MeasurementValueInputted == 72.5)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DALLAVIK_LOCALE", null);
            }
        }

        [Fact]
        public async Task My_data_charts_two_readings_of_different_dates_and_the_disclaimer_stays_dismissed()
        {
            var (device, data, _) = await Dashboard();
            using (device)
            {
                AddWeight(device, "74", daysAgo: 3);
                AddWeight(device, "72.5");

                var myData = device.Run("page 2");
                // The chart lists the older reading first, regardless of the order the two were
                // entered.
                Assert.Contains($"chart_measurement LineChart \"set 1: {Day(3)}=74 {Day(0)}=72.5", myData);
                Assert.Contains("TV_Banner_Text TextView \"Your readings are for your own records.", myData);
                // Tapping the info button dismisses the disclaimer banner. The new session below
                // checks that this persists on the device.
                Assert.DoesNotContain("TV_Banner_Text", device.Run("tap B_Banner_Info"));
            }
            using var again = new DeviceSession(data);
            Assert.DoesNotContain("TV_Banner_Text", again.Run("page 2"));
        }

        [Fact]
        public async Task The_review_screen_shows_the_chart_and_the_selected_points_date_and_value()
        {
            // The seeded readings from five days ago and one day ago are on the server before
            // login, so the device pulls them.
            var (device, _, _) = await Dashboard(seed: Weights((5, 80), (1, 82.5)));
            using var _d = device;
            device.Run("page 2");

            Assert.Contains($"measurement_review_chart LineChart \"set 1: {Day(5)}=80 {Day(1)}=82.5", device.Run("tap rv_my_data_horizontal 0"));
            // Point 0 is the earlier reading, so the selection shows the date five days ago and
            // the value 80.
            var selected = device.Run("tap measurement_review_chart 0");
            Assert.Contains("measurement_review_measurement_selected_date TextView \"" + DateTime.Today.AddDays(-5).ToString("dd/MM/yy", CultureInfo.InvariantCulture), selected);
            Assert.Contains("measurement_review_measurement_selected_value TextView \"80\"", selected);
        }

        [Fact]
        public async Task The_history_edits_one_reading_and_swipes_another_away_and_the_server_follows()
        {
            var (device, _, email) = await Dashboard(seed: Weights((5, 80), (1, 82.5)));
            using var _d = device;
            device.Run("page 2");
            device.Run("tap rv_my_data_horizontal 0");
            var history = device.Run("tap I_Header_Edit");

            Assert.Contains("== MyDataListActivity", history);
            // Row looks up the list row holding "80" instead of assuming an order within the
            // history.
            Assert.Contains("field_value_text EditText \"80\"", device.Run("tap recyclerView " + Row(history, "\"80\"")));
            device.Run("type field_value_text 81");
            // Leaving for Settings and coming back must keep the unsaved 81 in the field.
            device.Run("start SettingsActivity");
            Assert.Contains("field_value_text EditText \"81\"", device.Run("back"));
            ThroughSuccess(device, "tap button");
            history = device.Run("show");
            Assert.Contains("tv_measurement_data_value TextView \"81\"", history);
            // Swiping the 82.5 row asks for confirmation, and accepting removes the row.
            Assert.Contains("dialog AlertDialog \"Are you sure?\"", device.Run("swipe recyclerView " + Row(history, "\"82.5\"")));
            Assert.DoesNotContain("\"82.5\"", device.Run("dialog positive"));
            // After the edit and the deletion sync, the server holds a single weight of 81.
            Assert.True(await Eventually(() => Member(email).Measurements.Select(r => r.MeasurementValueInputted).SequenceEqual(new[] { 81.0 })));
        }

        // ---- questionnaires ----

        [Fact]
        public async Task Qol_is_answered_and_sent_with_a_success_screen_its_score_in_my_data_and_a_reminder_set()
        {
            var (device, _, email) = await Dashboard();
            using var _d = device;
            device.Run("tap my_data_add_data_fab");
            // The third overlay cell opens the QoL questionnaire.
            Assert.Contains("questionQuestion TextView \"Have you enjoyed your day?\"", device.Run("tap overlay_cell_title#2"));
            device.Run("type answerSeekbar#0 4");
            // Only the first two sliders move, to 4 and 0. The other three keep their starting
            // value of 2, as the expected answers show.
            device.Run("type answerSeekbar#1 0");

            Assert.Equal("Quality of life | Your data has been saved.", ThroughSuccess(device, "tap button"));
            Assert.True(await Eventually(() => Member(email).AnswerSets.Any(s => s.UmbracoQuestionnaireNodeId == QolNodeId
                && s.QuestionAnswers.Select(a => a.Answer).SequenceEqual(new[] { 4, 0, 2, 2, 2 }))));
            // The charted score is the sum of the answers: 4 + 0 + 2 + 2 + 2 = 10.
            Assert.Contains($"chart_measurement LineChart \"set 1: {Day(0)}=10", device.Run("page 2"));
            // Exactly one answer set reached the server for the single submission.
            Assert.Single(Member(email).AnswerSets);
            // Sending QoL schedules an alarm for a QolNotification reminder.
            Assert.Contains("NotificationType=DallaVik.Droid.UI.Notifications.QolNotification", device.Run("alarms"));
        }

        [Fact]
        public async Task Hlq_is_answered_and_sent_with_a_success_screen_and_its_score_in_my_data()
        {
            var (device, _, email) = await Dashboard();
            using var _d = device;
            device.Run("tap my_data_add_data_fab");
            // The fourth overlay cell opens the HLQ questionnaire.
            Assert.Contains("questionQuestion TextView \"I can ask my care team questions.\"", device.Run("tap overlay_cell_title#3"));
            device.Run("type answerSeekbar#0 0");
            device.Run("type answerSeekbar#1 3");

            Assert.StartsWith("Health literacy", ThroughSuccess(device, "tap button"));
            Assert.True(await Eventually(() => Member(email).AnswerSets.Any(s => s.UmbracoQuestionnaireNodeId != QolNodeId
                && s.QuestionAnswers.Select(a => a.Answer).SequenceEqual(new[] { 0, 3, 2, 2 }))));
            // The HLQ score is 0 + 3 + 2 + 2 = 7.
            Assert.Contains($"chart_measurement LineChart \"set 1: {Day(0)}=7", device.Run("page 2"));
            Assert.Single(Member(email).AnswerSets);
        }

        [Fact]
        public async Task A_past_qol_submission_pulled_from_the_server_opens_read_only_from_the_history()
        {
            // This seeds a QoL answer set from two days ago in which question 1612 is answered 0
            // and the other four are answered 3.
            var (device, _, _) = await Dashboard(seed: m => m.AnswerSets.Add(new AnswerSet
            {
                Id = Tests.Api.ApiServer.Api.Store.NewId(), UmbracoQuestionnaireNodeId = QolNodeId, DateSubmitted = DateTime.UtcNow.AddDays(-2),
                QuestionAnswers = new[] { 1611, 1612, 1613, 1621, 1622 }.Select(q => new QuestionAnswer { UmbracoQuestionNodeId = q, Answer = q == 1612 ? 0 : 3 }).ToList()
            }));
            using var _d = device;
            device.Run("page 2");
            device.Run("tap rv_my_data_horizontal#0 0");
            device.Run("tap I_Header_Edit");

            // Row 1 of the history opens the seeded submission.
            var past = device.Run("tap recyclerView 1");
            Assert.Contains("SubTitle TextView \"Your answers from " + DateTime.Today.AddDays(-2).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), past);
            // The stored 0 is shown on a disabled slider out of 4, so past answers cannot be
            // changed, and there is no Save button.
            Assert.Contains("answerSeekbar AppCompatSeekBar \"0/4\" [disabled]", past);
            Assert.DoesNotContain("button Button \"Save\"", past);
        }

        [Fact]
        public async Task The_reminder_notification_shown_when_the_alarm_fires_opens_the_questionnaire()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            device.Run("tap my_data_add_data_fab");
            device.Run("tap overlay_cell_title#2");
            // Saving QoL with the sliders untouched is enough to schedule the reminder.
            ThroughSuccess(device, "tap button");

            // The "alarms" command fires the scheduled alarm, which posts the reminder
            // notification.
            Assert.Contains("notification 0: \"Quality of life reminder\"", device.Run("alarms"));
            var questionnaire = device.Run("notification 0");
            // Tapping the notification opens the QoL questionnaire on its first question.
            Assert.StartsWith("== TakeQolActivity", questionnaire);
            Assert.Contains("questionQuestion TextView \"Have you enjoyed your day?\"", questionnaire);
        }
    }
}
