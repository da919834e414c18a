// The start: one run of the app on the device stand-in. Creates the [Application] class and calls OnCreate, starts
// the MainLauncher activity (or ACTION_VIEW with a deep link), then executes device commands on the UI thread and
// returns the printed screen. Tests drive the app through it as the console program does.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace DallaVik.Device
{
    public sealed class DeviceSession : IDisposable
    {
        public const string Help =
            "ID is a view's id name (NAME#N: the N-th visible view with that id) or its text\n" +
            "commands: show | type ID TEXT | tap ID [ROW [CHILD_ID]] | check ID | swipe ID ROW | back | dialog positive|negative|neutral [VALUE]\n" +
            "          menu ID|home | page N | link URL | open URI | start ACTIVITY | alarms | notification N | wait MS | quit";

        readonly BlockingCollection<(string line, int baseline, TaskCompletionSource<string> done)> _commands = new BlockingCollection<(string, int, TaskCompletionSource<string>)>();
        readonly Thread _ui;
        volatile bool _quit;
        readonly string _realmDir = Realms.RealmConfiguration.DefaultDirectory, _accountDir = Xamarin.Auth.AccountStore.DefaultDirectory;
        readonly CultureInfo _culture = CultureInfo.DefaultThreadCurrentCulture, _uiCulture = CultureInfo.DefaultThreadCurrentUICulture;
        public string StartScreen { get; private set; }
        public bool HasQuit => _quit;

        /// <param name="dataDir">The device's data directory (default: env DALLAVIK_DATA, else ./device-data).</param>
        /// <param name="deepLink">A URI to start with ACTION_VIEW instead of the launcher.</param>
        public DeviceSession(string dataDir = null, string deepLink = null)
        {
            // The device's locale: DALLAVIK_LOCALE, else the machine's culture, else en-US as a new Android device has.
            var locale = Environment.GetEnvironmentVariable("DALLAVIK_LOCALE");
            var culture = !string.IsNullOrEmpty(locale) ? new CultureInfo(locale)
                : CultureInfo.CurrentCulture.Name.Length > 0 ? CultureInfo.CurrentCulture : new CultureInfo("en-US");
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            InstallCrashHandler();
            var started = new TaskCompletionSource<string>();
            int baseline = Android.App.Device.BusyWorkers();
            _ui = new Thread(() => UiThread(dataDir, deepLink, baseline, started)) { Name = "main (UI)", IsBackground = true };
            _ui.Start();
            StartScreen = started.Task.GetAwaiter().GetResult();
        }

        void UiThread(string dataDir, string deepLink, int baseline, TaskCompletionSource<string> started)
        {
            try
            {
                CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
                CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture;
                var baseDir = AppContext.BaseDirectory;
                var uiAssembly = typeof(DallaVik.Droid.UI.Resource).Assembly;
                Android.App.Device.Boot(typeof(DallaVik.Droid.UI.Resource), Path.Combine(baseDir, "Resources"), Path.Combine(baseDir, "AndroidManifest.xml"),
                    dataDir ?? Environment.GetEnvironmentVariable("DALLAVIK_DATA") ?? "device-data",
                    uiAssembly, typeof(DallaVik.Droid.App.Helpers.SharedPreferencesHelper).Assembly);
                var files = Path.Combine(Android.App.Device.DataDir, "files");
                Directory.CreateDirectory(files);
                Realms.RealmConfiguration.DefaultDirectory = files;
                Xamarin.Auth.AccountStore.DefaultDirectory = files;
                try { StartApplication(deepLink); } catch (Exception ex) { Android.App.Device.LogException(ex); }
                Android.App.Device.RunUntilIdle(60000, baseline);
                started.SetResult(Android.App.Device.Screen());
            }
            catch (Exception ex) { started.SetException(ex); return; }

            while (!_quit)
            {
                if (_commands.TryTake(out var c))
                {
                    string output;
                    try { output = Execute(c.line, c.baseline); }
                    catch (Exception ex) { Android.App.Device.LogException(ex); output = Android.App.Device.Screen(); }
                    c.done.SetResult(output);
                    continue;
                }
                Android.App.Device.PumpOnce(20);
            }
        }

        static int _crashHandler;
        /// <summary>An exception that escapes on any thread of the app is printed as logcat would, and the device goes on.</summary>
        static void InstallCrashHandler()
        {
            if (Interlocked.Exchange(ref _crashHandler, 1) != 0) return;
            // Unlike Android, where an uncaught exception ends the app's process, the handler logs
            // the exception and marks it handled, so the run keeps going.
            try { System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(ex => { Android.App.Device.LogException(ex); return true; }); }
            catch (InvalidOperationException) { }
        }

        static void StartApplication(string deepLink)
        {
            var appType = Android.App.Device.AppTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                ?? typeof(Application);
            var ctor = appType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            var app = ctor != null ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : (Application)Activator.CreateInstance(appType, true);
            Android.App.Device.SetApplication(app);
            app.OnCreate();

            Intent intent;
            if (deepLink != null)
            {
                intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(deepLink));
                intent.AddCategory(Intent.CategoryBrowsable);
            }
            else
            {
                var launcher = Android.App.Device.AppTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                    ?? throw new InvalidOperationException("no [Activity(MainLauncher = true)] in the app");
                intent = new Intent(app, launcher);
                intent.SetAction(Intent.ActionMain);
                intent.AddCategory(Intent.CategoryLauncher);
            }
            intent.AddFlags(ActivityFlags.NewTask);
            app.StartActivity(intent);
        }

        /// <summary>Runs one command line on the UI thread and returns what the device prints after it.</summary>
        public string Run(string line)
        {
            if (_quit) return "(the device has quit)\n";
            var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            _commands.Add((line, Android.App.Device.BusyWorkers(), done));
            Android.App.Device.Wake();
            return done.Task.GetAwaiter().GetResult();
        }

        string Execute(string line, int baseline)
        {
            var parts = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.Length > 0 ? parts[0].ToLowerInvariant() : "show";
            string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException(verb + ": missing argument\n" + Help);
            var note = new StringBuilder();
            try
            {
                switch (verb)
                {
                    case "show": break;
                    case "help": note.AppendLine(Help); break;
                    case "quit": _quit = true; return "bye\n";
                    case "type":
                        {
                            var v = Find(Arg(1));
                            v.RequestFocus();
                            v.DeviceType(parts.Length > 2 ? parts[2] : "");
                            break;
                        }
                    case "tap":
                        {
                            var rest = (parts.Length > 2 ? parts[2] : "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                            var v = Find(Arg(1));
                            if (rest.Length == 0) { Tap(v, note); break; }
                            if (!int.TryParse(rest[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int row))
                            {
                                // tap ID CHILD: the view CHILD inside the view ID
                                Tap(v.FindViewById(Android.App.Device.Resources.IdOf("id", rest[0])) ?? throw new CommandException(Arg(1) + " has no " + rest[0]), note);
                                break;
                            }
                            if (rest.Length == 1) { v.DeviceTapRow(row); break; }
                            var rows = v.DeviceRows ?? (v is ViewGroup g ? Enumerable.Range(0, g.ChildCount).Select(g.GetChildAt).Where(c => c.Visibility == ViewStates.Visible).ToList() : null)
                                ?? throw new CommandException(Arg(1) + " has no rows");
                            if (row < 0 || row >= rows.Count) throw new CommandException("row " + row + " of " + rows.Count);
                            Tap(rows[row].FindViewById(Android.App.Device.Resources.IdOf("id", rest[1])) ?? throw new CommandException("row " + row + " has no " + rest[1]), note);
                            break;
                        }
                    case "check": Find(Arg(1)).DeviceCheck(); break;
                    case "swipe": Find(Arg(1)).DeviceSwipeRow(int.Parse(Arg(2), CultureInfo.InvariantCulture)); break;
                    case "back": ActivityStack.Back(); break;
                    case "dialog":
                        {
                            var d = Android.App.Device.OpenDialog ?? throw new InvalidOperationException("no dialog is open");
                            d.DeviceButton(Arg(1).ToLowerInvariant(), parts.Length > 2 ? parts[2].Trim() : null);
                            break;
                        }
                    case "menu":
                        {
                            var top = ActivityStack.Top ?? throw new InvalidOperationException("no activity");
                            var name = Arg(1);
                            IMenuItem item;
                            if (name == "home" || name == "up") item = new MenuItem(Android.Resource.Id.Home, "up");
                            else item = top.OptionsMenu?.Items.FirstOrDefault(i => Android.App.Device.NameOf(i.ItemId) == name)
                                ?? throw new InvalidOperationException("no menu item " + name);
                            top.OnOptionsItemSelected(item);
                            break;
                        }
                    case "page":
                        {
                            int n = int.Parse(Arg(1), CultureInfo.InvariantCulture);
                            if (!Android.App.Device.VisibleViews().ToList().Any(v => v.DeviceSelectPage(n))) throw new InvalidOperationException("no pager on the screen");
                            break;
                        }
                    case "link":
                        {
                            var url = Arg(1);
                            if (!Android.App.Device.VisibleViews().ToList().Any(v => v.DeviceFollowLink(url)))
                                ActivityStack.Top?.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                            break;
                        }
                    case "open":
                        {
                            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(Arg(1)));
                            intent.AddCategory(Intent.CategoryBrowsable);
                            intent.AddFlags(ActivityFlags.NewTask);
                            Android.App.Device.AppContext.StartActivity(intent);
                            break;
                        }
                    case "start":
                        {
                            var type = Android.App.Device.AppTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && (t.Name == Arg(1) || t.FullName == Arg(1)))
                                ?? throw new CommandException("no activity " + Arg(1));
                            var intent = new Intent(Android.App.Device.AppContext, type);
                            intent.AddFlags(ActivityFlags.NewTask);
                            Android.App.Device.AppContext.StartActivity(intent);
                            break;
                        }
                    case "alarms":
                        if (AlarmManager.FireAll() == 0) note.AppendLine("(no alarms set)");
                        break;
                    case "notification": NotificationManager.Tap(int.Parse(Arg(1), CultureInfo.InvariantCulture)); break;
                    case "wait": Android.App.Device.RunFor(long.Parse(Arg(1), CultureInfo.InvariantCulture), baseline); break;
                    default: note.AppendLine("unknown command: " + verb + "\n" + Help); break;
                }
            }
            catch (CommandException ex) { note.AppendLine("error: " + ex.Message); }
            catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException || ex is FormatException)
            {
                if (ex.TargetSite?.DeclaringType?.Assembly == typeof(DeviceSession).Assembly || ex.TargetSite?.DeclaringType?.Assembly == typeof(Activity).Assembly)
                    note.AppendLine("error: " + ex.Message);
                else Android.App.Device.LogException(ex);
            }
            catch (Exception ex) { Android.App.Device.LogException(ex); }
            Android.App.Device.RunUntilIdle(60000, baseline);
            return note.ToString() + Android.App.Device.Screen();
        }

        static void Tap(View v, StringBuilder note)
        {
            if (!v.Enabled) { note.AppendLine("(" + Android.App.Device.NameOf(v.Id) + " is disabled)"); return; }
            if (v.Focusable) v.RequestFocus();
            bool handled = v.DispatchTouch(MotionEventActions.Down) | v.DispatchTouch(MotionEventActions.Up);
            if (handled) { note.AppendLine("(touch taken by a handler)"); return; }
            // A view without a click handler passes the touch on to the nearest ancestor that has one.
            for (var target = v; target != null; target = target.Parent as View)
                if (target.HasClickHandler || target is Android.Widget.CompoundButton) { target.PerformClick(); return; }
            note.AppendLine("(" + (Android.App.Device.NameOf(v.Id) ?? v.DeviceTypeName) + " has no click handler)");
        }

        static View Find(string id)
        {
            var v = Android.App.Device.FindVisible(id) ?? throw new CommandException("no visible view " + id);
            var d = Android.App.Device.OpenDialog;
            if (d != null && !InTree(d.ContentView, v)) throw new CommandException("a dialog is open: answer it with `dialog ...` or `back`");
            return v;
        }

        static bool InTree(View root, View v)
        {
            for (var p = v; p != null; p = p.Parent as View) if (p == root) return true;
            return false;
        }

        sealed class CommandException : Exception { public CommandException(string m) : base(m) { } }

        public void Dispose()
        {
            if (!_quit) { _quit = true; Android.App.Device.Wake(); }
            _ui.Join(5000);
            Realms.RealmConfiguration.DefaultDirectory = _realmDir;
            Xamarin.Auth.AccountStore.DefaultDirectory = _accountDir;
            CultureInfo.DefaultThreadCurrentCulture = _culture;
            CultureInfo.DefaultThreadCurrentUICulture = _uiCulture;
        }
    }
}
