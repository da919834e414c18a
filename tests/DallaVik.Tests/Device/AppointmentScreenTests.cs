// Appointment jobs on the device stand-in after logging in: the Schedule tab by month, adding and editing with the
// pickers, deleting by swiping, the sync that leaves the server holding the result, and the appointment guide PDF.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DallaVik.Device;
using DallaVikApi;
using Xunit;
using static DallaVik.Tests.Device.Devices;
using static DallaVik.Tests.Api.ApiServer;

namespace DallaVik.Tests.Device
{
    /// <summary>
    /// The "App" collection makes xUnit run these tests one at a time, not in parallel with the
    /// other classes in that collection. They share the server store reached through Server(...)
    /// and process-wide environment variables.
    /// </summary>
    [Collection("App")]
    public class AppointmentScreenTests
    {
        /// <summary>
        /// First is the 15th of next month at midnight local time, and Later is two months after
        /// it. Using the 15th means AddMonths never has to clamp the day, and it keeps both days
        /// far from a month boundary. Static initializers run in textual order, so First is already
        /// set when Later reads it.
        /// </summary>
        static readonly DateTime First = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15).AddMonths(1), Later = First.AddMonths(2);

        /// <summary>
        /// The invariant yyyy-MM-dd form is what the "dialog positive" command is given for a date
        /// picker.
        /// </summary>
        static string Day(DateTime d) => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>
        /// DefaultThreadCurrentCulture may be null, and ToString then uses the current culture.
        /// Either way the expected subheading is formatted the same way the running process formats
        /// it.
        /// </summary>
        static string Month(DateTime d) => d.ToString("MMMM yyyy", CultureInfo.DefaultThreadCurrentCulture);

        /// <summary>
        /// This is the expected text of a date field or list row. For example, First.AddHours(10)
        /// renders as "15 &lt;month abbreviation&gt; &lt;year&gt; 10:00".
        /// </summary>
        static string Shown(DateTime d) => d.ToString("dd MMM yyyy HH:mm", CultureInfo.DefaultThreadCurrentCulture);

        /// <summary>
        /// It reduces the member's server appointments, sorted by date, to (TypeId, LocationId)
        /// pairs. Assertions therefore check order, type and location, but not the stored times.
        /// </summary>
        static (int TypeId, int LocationId)[] OnServer(string email) =>
            Server(d => d.Members.First(m => m.Email == email).Appointments.OrderBy(a => a.AppointmentDate).Select(a => (a.TypeId, a.LocationId)).ToArray());

        /// <summary>A member with one appointment (Consultation, Hospital, the 15th of next month at 10:00) on the server.</summary>
        static async Task<(DeviceSession Device, string Email, string Data)> WithOneAppointment()
        {
            // A freshly registered member gives each test its own empty schedule.
            var email = await Register();
            // The entry is written straight into the server store before the device logs in, so
            // the app can only learn of it by pulling from the server. The local 10:00 is
            // converted to UTC before it is stored.
            Server(d => d.Members.First(m => m.Email == email).Appointments.Add(
                new AppointmentEntry { Id = d.NextId++, AppointmentDate = First.AddHours(10).ToUniversalTime(), TypeId = 1901, LocationId = 1951 }));
            // Passing the email skips a second registration, so the member who owns the seeded
            // appointment is the one who logs in.
            var (device, data, _) = await Dashboard(email);
            return (device, email, data);
        }

        /// <summary>
        /// It opens the date field, confirms a day in the date dialog, then confirms a time in the
        /// time dialog. It returns the screen after the time dialog, so callers can check the field
        /// text and the Save state.
        /// </summary>
        static string Pick(DeviceSession device, DateTime day, string time)
        {
            device.Run("tap AddAppointmentDateText");
            device.Run("dialog positive " + Day(day));
            return device.Run("dialog positive " + time);
        }

        [Fact]
        public async Task Two_appointments_in_different_months_show_under_their_months_and_reach_the_server()
        {
            var email = await Register();
            var (device, _, _) = await Dashboard(email);
            using var _d = device;
            // Page 3 is the Schedule tab, and a brand-new member starts with the empty-state text
            // there.
            Assert.Contains("empty_appt_state_subtitle TextView \"You have no appointments yet.\"", device.Run("page 3"));

            device.Run("tap add_appt_button");
            device.Run("tap AddAppointmentLocationSpinner 1");
            // Location and date are set but no type yet, so Save stays disabled until the type is
            // picked next.
            Assert.Contains("button Button \"Save\" [disabled]", Pick(device, Later, "14:15"));
            device.Run("tap AddAppointmentTypeSpinner 2");
            Assert.Contains("[analytics] schedule_appointment", device.Run("tap button"));

            // The second appointment is entered for the earlier month, so the list order checked
            // below must come from sorting, not from entry order.
            device.Run("page 3");
            device.Run("tap add_appt_button");
            device.Run("tap AddAppointmentTypeSpinner 1");
            device.Run("tap AddAppointmentLocationSpinner 3");
            // 570 minutes is 9 h 30 min, matching the "09:30" picked in the time dialog.
            Assert.Contains($"AddAppointmentDateText TextView \"{Shown(First.AddMinutes(570))}\"", Pick(device, First, "09:30"));
            device.Run("tap button");

            var schedule = device.Run("page 3");
            // These are the fragments expected in screen order: month heading, type, and location
            // for First, then the same for Later.
            var at = new[] { $"tv_list_subheading TextView \"{Month(First)}\"", "tv_appointment_type TextView \"Consultation\"", "Community clinic",
                $"tv_list_subheading TextView \"{Month(Later)}\"", "tv_appointment_type TextView \"Blood test\"", "Hospital" }.Select(r => schedule.IndexOf(r, StringComparison.Ordinal)).ToArray();
            Assert.DoesNotContain(-1, at);
            // Ascending indices prove that each appointment sits under its own month heading and
            // that the months appear in date order.
            Assert.Equal(at.OrderBy(i => i), at);
            // Eventually polls because the upload is asynchronous. Sorted by date, the server
            // holds Consultation at location 1953 (spinner index 3), then Blood test at 1951
            // (index 1).
            Assert.True(await Eventually(() => OnServer(email).SequenceEqual(new[] { (1901, 1953), (1902, 1951) })));
        }

        [Fact]
        public async Task An_appointment_chosen_in_the_list_opens_filled_in_and_the_change_reaches_the_server()
        {
            var (device, email, _) = await WithOneAppointment();
            using var _d = device;
            device.Run("page 3");

            var form = device.Run("tap appointments_fragment_recyclerView 1");
            Assert.Contains("AddAppointmentTypeSpinner Spinner \"Consultation\"", form);
            Assert.Contains($"AddAppointmentDateText TextView \"{Shown(First.AddHours(10))}\"", form);
            // A day picked and its time cancelled changes nothing.
            device.Run("tap AddAppointmentDateText");
            device.Run("dialog positive " + Day(Later));
            // Cancelling the time dialog discards the day already picked, so the field keeps its
            // original date and time.
            Assert.Contains($"AddAppointmentDateText TextView \"{Shown(First.AddHours(10))}\"", device.Run("dialog negative"));
            device.Run("tap AddAppointmentLocationSpinner 3");
            device.Run("tap button");

            var schedule = device.Run("page 3");
            Assert.Contains("tv_appointment_location TextView \"Community clinic\"", schedule);
            Assert.Contains($"tv_appointment_date TextView \"{Shown(First.AddHours(10))}\"", schedule);
            // Only the location changed: type 1901 is kept and location 1951 became 1953.
            Assert.True(await Eventually(() => OnServer(email).SequenceEqual(new[] { (1901, 1953) })));
        }

        [Fact]
        public async Task Swiping_an_appointment_away_asks_first_and_the_server_drops_it()
        {
            var (device, email, _) = await WithOneAppointment();
            using var _d = device;
            device.Run("page 3");

            // Swiping only asks for confirmation; the row is not removed yet.
            Assert.Contains("\"Do you want to delete this appointment?\"", device.Run("swipe appointments_fragment_recyclerView 1"));
            // Declining leaves the appointment in the list.
            Assert.Contains("tv_appointment_type TextView \"Consultation\"", device.Run("dialog negative"));
            device.Run("swipe appointments_fragment_recyclerView 1");

            var schedule = device.Run("dialog positive");
            Assert.DoesNotContain("tv_appointment_type", schedule);
            Assert.Contains("empty_appt_state_subtitle", schedule);
            // The server store drops the appointment once the deletion syncs.
            Assert.True(await Eventually(() => OnServer(email).Length == 0));
        }

        [Fact]
        public async Task An_appointment_removed_on_the_server_leaves_the_schedule_when_the_dashboard_resumes()
        {
            var (device, email, _) = await WithOneAppointment();
            using var _d = device;
            Assert.Contains("tv_appointment_type TextView \"Consultation\"", device.Run("page 3"));

            // The appointment is cleared on the server alone, so the device still shows its stale
            // copy until it refreshes.
            Server(d => d.Members.First(m => m.Email == email).Appointments.Clear());
            device.Run("menu dashboard_settings");
            // Going to Settings and back brings the Dashboard to the foreground again. The
            // schedule that comes back must reflect the server.
            var schedule = device.Run("back");
            Assert.Contains("empty_appt_state_subtitle", schedule);
            Assert.DoesNotContain("tv_appointment_type", schedule);
        }

        [Fact]
        public async Task The_guide_downloads_into_the_device_storage_and_an_intent_to_view_it_is_printed()
        {
            var (device, data, _) = await Dashboard();
            using var _d = device;
            device.Run("page 3");

            // With no arguments, Dashboard registers a new member. The guide is fetched when the
            // button is tapped, and a "File downloaded" dialog confirms it.
            Assert.Contains("dialog AlertDialog \"File downloaded\"", device.Run("tap appointment_guide_button button"));
            // Exactly one file matching *_appointment_guide.pdf must land under the device
            // folder's sdcard/DallaVik.
            var pdf = Assert.Single(Directory.GetFiles(Path.Combine(data, "sdcard", "DallaVik"), "*_appointment_guide.pdf"));
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            // The neutral button issues a view intent whose content URI carries the PDF's path
            // relative to the device folder.
            Assert.Contains($"ACTION_VIEW content://com.norlalor.dallavik.fileprovider/{Path.GetRelativePath(data, pdf)} type=application/pdf", device.Run("dialog neutral"));
        }
    }
}
