// The dashboard and its content on the device stand-in, after logging in as a new member would: the home tab,
// articles, favourites, quotes, the mindfulness modules and their player, the refresh on resume and the audio clean-up.
using System;
using System.IO;
using System.Threading.Tasks;
using DallaVik.Device;
using Xunit;
using static DallaVik.Tests.Device.Devices;

namespace DallaVik.Tests.Device
{
    /// <summary>
    /// The "App" collection keeps these tests from running in parallel with the others that share
    /// the server and device folders.
    /// </summary>
    [Collection("App")]
    public class ContentScreenTests
    {
        // ---- home, articles, quotes ----

        [Fact]
        public async Task Home_shows_the_welcome_with_the_first_name_recommended_articles_and_modules_and_the_quote_of_the_week()
        {
            // The "show" command prints the current screen without acting on it.
            var (device, _, _) = await Dashboard();
            using var _d = device;
            var home = device.Run("show");

            // The name, article, module and quote texts come from the server's content and the
            // registered member. They are not created by this test.
            Assert.Contains("dashboard_welcome_view TextView \"Welcome, Pat!\"", home);
            Assert.Contains("Headline TextView \"Sleeping well\"", home);
            Assert.Contains("mindful_module_title TextView \"Breathing space\"", home);
            Assert.Contains("montly_quote_text TextView \"Be gentle with yourself; you are doing the best you can.\"", home);
        }

        [Fact]
        public async Task An_article_shows_its_title_date_tags_and_text_opens_a_dallavik_link_and_asks_before_an_outside_link()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            // Row 0 of the home list opens the first recommended article.
            var article = device.Run("tap home_recycle_recycle_view 0");

            Assert.Contains("tv_article_title TextView \"Sleeping well\"", article);
            Assert.Contains("tv_article_meta_dateandreadtime TextView \"14-09-26 | 3 min read\"", article);
            Assert.Contains("AppCompatTextView \"WELLBEING\"", article);
            Assert.Contains("Go to bed and get up at the same time each day.", article);
            Assert.Contains("tv_article_title TextView \"Staying active\"", device.Run("link dallavik://1102"));
            device.Run("back");
            Assert.Contains("tv_article_title TextView \"Staying active\"", device.Run("link dallavik://1102/"));
            device.Run("back");
            Assert.Contains("dialog AlertDialog \"Open external link?\"", device.Run("link https://www.example.org/share?to=dallavik://1102"));
            device.Run("dialog negative");
            Assert.Contains("dialog AlertDialog \"Open external link?\"", device.Run("link https://www.example.org/sleep"));
            Assert.Contains("outside: browser: ACTION_VIEW https://www.example.org/sleep", device.Run("dialog positive"));
        }

        [Fact]
        public async Task Favouring_an_article_a_module_and_the_quote_lists_them_in_my_favourites_where_unfavouring_removes_the_row()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            device.Run("tap home_recycle_recycle_view 0");
            // The icon switches to the remove-favourite drawable, showing the article is now a
            // favourite.
            Assert.Contains("I_Favourite ImageView \"@drawable/R_icon_remove_favourites\"", device.Run("tap I_Favourite"));
            device.Run("back");
            // The #1 suffix selects a second list with that id; its row 0 is the module favoured
            // here.
            device.Run("tap home_recycle_recycle_view#1 0 favouriteIcon");
            device.Run("tap montly_quote_favourite_icon");

            var favourites = device.Run("tap favourites_section");
            Assert.Contains("Headline TextView \"Sleeping well\"", favourites);
            Assert.Contains("mindful_module_title TextView \"Breathing space\"", favourites);
            Assert.Contains("tv_quote TextView \"Be gentle with yourself; you are doing the best you can.\"", favourites);

            // Unfavouring goes through the favourites lists one by one: the quote, then the
            // module, then the article.
            device.Run("tap RecyclerView#2 0 iv_icon_favourite");
            device.Run("tap RecyclerView#1 0 favouriteIcon");
            // Once the article row is unfavoured, no article headline is left on the favourites
            // screen.
            Assert.DoesNotContain("Headline TextView", device.Run("tap RecyclerView 0 favouriteIcon"));
            // With all three removed, the favourites screen shows its empty state.
            Assert.Contains("EmptyDescription TextView \"You have no favorites yet.\"", device.Run("show"));
        }

        [Fact]
        public async Task All_recommended_articles_are_listed()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            var all = device.Run("tap home_recycle_view_all_button");

            Assert.Contains("== RecommendedArticlesActivity", all);
            // All four recommended articles appear as rows, not just the ones the home tab shows.
            Assert.Contains("RecyclerView RecyclerView rows=4", all);
            Assert.Contains("Headline TextView \"Looking after yourself as a carer\"", all);
        }

        [Fact]
        public async Task All_quotes_are_listed_by_month_newest_first()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            var all = device.Run("tap view_all_quotes_section");

            Assert.Contains("== AllQuotesActivity", all);
            var december = all.IndexOf("tv_list_subheading TextView \"December 2026\"");
            var october = all.IndexOf("tv_list_subheading TextView \"October 2026\"");
            // The December heading coming before October proves that months are listed newest
            // first.
            Assert.True(december >= 0 && october > december);
            // The quote appears before the October heading, so it belongs under a later month than
            // October.
            Assert.True(all.IndexOf("A journey of a thousand miles") < october);
        }

        [Fact]
        public async Task A_quote_favourited_in_all_quotes_is_in_my_favourites()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            device.Run("tap view_all_quotes_section");
            // The favourite icon on row 5 of the all-quotes list is tapped; going back then
            // returns to the Dashboard.
            device.Run("tap quote_recycle_manager 5 iv_icon_favourite");
            device.Run("back");

            Assert.Contains("tv_quote TextView \"A journey of a thousand miles", device.Run("tap favourites_section"));
        }

        [Fact]
        public async Task The_quote_of_the_week_can_be_hidden_and_stays_hidden()
        {
            var (device, data, _) = await Dashboard();
            using (device)
            {
                // Hiding the quote removes it from the home screen at once.
                Assert.DoesNotContain("montly_quote_text", device.Run("tap montly_quote_remove"));
            }
            // A new session on the same device folder shows the hidden state is kept in device
            // storage, not only in memory.
            using var again = new DeviceSession(data);
            Assert.DoesNotContain("montly_quote_text", again.StartScreen);
        }

        // ---- mindfulness ----

        [Fact]
        public async Task The_voice_choice_changes_the_modules_shown()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            device.Run("page 1");
            // Row 2 is downloaded under the current voice, and its icon turns to play.
            Assert.Contains("module_icon ImageView \"@drawable/play\"", device.Run("tap FragmentAllMindfulnessRecyclerView 2 mindful_download"));

            // Switching to the male voice hides that downloaded module. Switching back to female
            // shows it again, so downloads are tied to a voice.
            Assert.DoesNotContain("@drawable/play", device.Run("check FragmentSettingsMale"));
            Assert.Contains("module_icon ImageView \"@drawable/play\"", device.Run("check FragmentSettingsFemale"));
        }

        [Fact]
        public async Task A_module_downloads_then_plays_pauses_seeks_and_resumes_where_it_stopped()
        {
            var (device, data, _) = await Dashboard();
            using var _d = device;
            device.Run("page 1");
            // A file where the audio folder goes: the download fails, says so and can be tried again.
            var folder = Path.Combine(data, "files", "mindfulness");
            // An empty file is written at the audio folder's path.
            File.WriteAllText(folder, "");
            Assert.Contains("TV_Banner_Text TextView \"Something went wrong. Please try again.\"", device.Run("tap FragmentAllMindfulnessRecyclerView 1 mindful_download"));
            File.Delete(folder);
            // After the blocking file is removed, the same tap succeeds.
            var row = device.Run("tap FragmentAllMindfulnessRecyclerView 1 mindful_download");
            Assert.Contains("module_icon ImageView \"@drawable/play\"", row);
            // The audio is stored as module-1214-2.mp3 in the mindfulness folder.
            Assert.Single(Directory.GetFiles(Path.Combine(data, "files", "mindfulness"), "module-1214-2.mp3"));

            // Tapping a downloaded row opens the player already playing, so the pause icon is
            // shown.
            Assert.Contains("iv_button ImageView \"@drawable/pause_button_circle_original\"", device.Run("tap FragmentAllMindfulnessRecyclerView 1 mindful_download"));
            Assert.Contains("iv_button ImageView \"@drawable/play_button_circle_original\"", device.Run("tap rl_button"));
            // Typing into the seek bar moves playback to 5000 of the 10000 total.
            Assert.Contains("audio_seekbar SeekBar \"5000/10000\"", device.Run("type audio_seekbar 5000"));
            device.Run("tap I_Header_Close");

            // Reopening the same module restores the 5000 position and logs a play_mindfulness
            // analytics event with the module name.
            var player = device.Run("tap FragmentAllMindfulnessRecyclerView 1");
            Assert.Contains("audio_seekbar SeekBar \"5000/10000\"", player);
            Assert.Contains("[analytics] play_mindfulness {item_name=Body scan}", player);
        }

        [Fact]
        public async Task The_player_started_without_a_module_closes_without_error()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            // The player is started with nothing to play. It must close back to the Dashboard and
            // write no AndroidRuntime error.
            var screen = device.Run("start AudioPlayerActivity");

            Assert.Contains("== DashboardActivity", screen);
            Assert.DoesNotContain("E/AndroidRuntime", screen);
        }

        [Fact]
        public async Task The_my_data_and_schedule_pages_open_without_error()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            var myData = device.Run("page 2");
            var schedule = device.Run("page 3");

            Assert.Contains("fragment_my_data_your_clinical_data_label TextView \"Your clinical data\"", myData);
            Assert.Contains("add_appt_button_text TextView \"Add appointment\"", schedule);
            // Neither page's screen text may mention an exception.
            Assert.DoesNotContain("Exception", myData + schedule);
        }

        // ---- background ----

        [Fact]
        public async Task The_refresh_on_resume_shows_a_quote_added_on_the_server_after_the_last_one_was_hidden()
        {
            var (device, _, _) = await Dashboard();
            using var _d = device;
            // The current quote is hidden first, so the quote shown later can only be one the
            // refresh brought in.
            device.Run("tap montly_quote_remove");
            var date = DateTime.UtcNow.ToString("yyyy-MM-dd");
            // A quote dated today is inserted right after the opening '[' of the quotes array. The
            // trailing comma relies on the array already holding entries. Disposing the returned
            // object restores the file.
            using (Content("quotes", q => q.Insert(q.IndexOf('[') + 1, "{\"Id\": 1399, \"QuoteText\": \"Added just now.\", \"Quotee\": \"Server\", \"QuoteDate\": \"" + date + "T00:00:00Z\"},")))
            {
                device.Run("tap favourites_section");
                // Opening Favourites and going back resumes the Dashboard. That triggers the
                // refresh that picks up the new quote.
                Assert.Contains("montly_quote_text TextView \"Added just now.\"", device.Run("back"));
            }
        }

        [Fact]
        public async Task An_audio_file_no_module_uses_any_more_is_deleted_by_the_background_sync()
        {
            var (device, data, _) = await Dashboard();
            var folder = Path.Combine(data, "files", "mindfulness");
            using (device)
            {
                device.Run("page 1");
                device.Run("tap FragmentAllMindfulnessRecyclerView 2 mindful_download");
                // Downloading module row 2 creates module-1216-1.mp3.
                Assert.True(File.Exists(Path.Combine(folder, "module-1216-1.mp3")));
            }
            // Renaming MediaId 1216 to 1296 leaves no module on the server pointing at the
            // downloaded file.
            using (Content("modules", m => m.Replace("\"MediaId\": 1216", "\"MediaId\": 1296")))
            {
                // Two sessions on the same device folder are started and closed while the changed
                // content is served, giving the background sync its chance to run.
                using (new DeviceSession(data)) { }
                using (new DeviceSession(data)) { }
            }
            // The file no longer referenced by any module is gone from device storage.
            Assert.False(File.Exists(Path.Combine(folder, "module-1216-1.mp3")));
        }
    }
}
