// Android device stand-in: the device itself — one UI thread with a SynchronizationContext, the recorder of toasts,
// dialogs, notes and outside intents, the data directory, and the screen dump the start program prints.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Android.App
{
    /// <summary>The headless device: UI loop, recorder and screen dump. The start program drives it.</summary>
    public static class Device
    {
        static readonly object _lock = new object();
        static readonly List<(long due, long seq, Action action)> _queue = new List<(long, long, Action)>();
        static long _seq, _ops, _http;
        static Thread _uiThread;
        static readonly Stopwatch _clock = Stopwatch.StartNew();
        static readonly StringBuilder _notes = new StringBuilder();
        static DeviceSynchronizationContext _context;
        static IDisposable _httpSubscription;

        public static long Now => _clock.ElapsedMilliseconds;
        public static string DataDir { get; private set; } = System.IO.Path.GetFullPath(Environment.GetEnvironmentVariable("DALLAVIK_DATA") ?? "device-data");
        public static Resources Resources { get; private set; }
        public static System.Xml.Linq.XElement Manifest { get; private set; }
        public static string PackageName { get; private set; } = "com.dallavik.droid";
        public static Application App { get; internal set; }
        public static void SetApplication(Application app) => App = app;
        public static Context AppContext => App;
        public static Assembly[] AppAssemblies { get; private set; } = new Assembly[0];
        public static Activity TopActivity => ActivityStack.Top;
        public static IReadOnlyList<Activity> Activities => ActivityStack.Activities;
        /// <summary>The dialog shown over the top activity (a dialog of an activity below stays under the top one).</summary>
        public static Dialog OpenDialog => _dialogs.LastOrDefault(d => !(d.Context is Activity a) || a == TopActivity);
        static readonly List<Dialog> _dialogs = new List<Dialog>();
        public static bool IsUiThread => Thread.CurrentThread == _uiThread;

        /// <summary>Sets the device up (the start program calls it on the thread that becomes the UI thread).</summary>
        public static void Boot(Type resourceClass, string resourcesDir, string manifestPath, string dataDir, params Assembly[] appAssemblies)
        {
            Manifest = manifestPath != null && System.IO.File.Exists(manifestPath) ? System.Xml.Linq.XElement.Load(manifestPath) : null;
            PackageName = (string)Manifest?.Attribute("package") ?? "com.dallavik.droid";
            PendingIntent.Reset();
            View.Focused = null;
            App = null;
            if (dataDir != null) DataDir = System.IO.Path.GetFullPath(dataDir);
            System.IO.Directory.CreateDirectory(DataDir);
            Resources = new Resources(resourceClass, resourcesDir);
            AppAssemblies = appAssemblies;
            lock (_lock) { _queue.Clear(); _ops = 0; _http = 0; }
            _dialogs.Clear();
            _notes.Clear();
            lock (_shown) _shown.Clear();
            ActivityStack.Reset();
            Android.Content.BroadcastRegistry.Reset();
            AlarmManager.Alarms.Clear();
            NotificationManager.Posted.Clear();
            _uiThread = Thread.CurrentThread;
            _context = new DeviceSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(_context);
            _httpSubscription ??= DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        // ---- UI thread -------------------------------------------------------------------------
        public static void Post(Action action) => PostDelayed(action, 0);
        public static void PostDelayed(Action action, long delayMillis)
        {
            lock (_lock) { _queue.Add((Now + Math.Max(0, delayMillis), ++_seq, action)); Monitor.PulseAll(_lock); }
        }
        public static void RemoveCallbacks(Action action)
        {
            lock (_lock) _queue.RemoveAll(q => q.action == action || (q.action?.Equals(action) ?? false));
        }
        public static void RunOnUi(Action action) { if (IsUiThread) action(); else Post(action); }
        internal static void OperationStarted() => Interlocked.Increment(ref _ops);
        internal static void OperationCompleted() { Interlocked.Decrement(ref _ops); lock (_lock) Monitor.PulseAll(_lock); }

        static Action TakeDue(long until)
        {
            lock (_lock)
            {
                int best = -1;
                for (int i = 0; i < _queue.Count; i++)
                    if (_queue[i].due <= until && (best < 0 || _queue[i].due < _queue[best].due || (_queue[i].due == _queue[best].due && _queue[i].seq < _queue[best].seq))) best = i;
                if (best < 0) return null;
                var a = _queue[best].action; _queue.RemoveAt(best); return a;
            }
        }

        static void RunItem(Action a)
        {
            // An exception thrown by a queued item is only written to the notes as an
            // E/AndroidRuntime trace, and the loop keeps running. On Android, an uncaught
            // exception on the main thread ends the app's process.
            try { a(); } catch (Exception ex) { LogException(ex); }
        }

        /// <summary>Runs one due item, or waits up to waitMs for one (the idle UI thread between commands).</summary>
        public static void PumpOnce(int waitMs)
        {
            var a = TakeDue(Now);
            if (a != null) { RunItem(a); return; }
            lock (_lock) Monitor.Wait(_lock, waitMs);
        }
        public static void Wake() { lock (_lock) Monitor.PulseAll(_lock); }

        public static int BusyWorkers()
        {
            ThreadPool.GetAvailableThreads(out int w, out _); ThreadPool.GetMaxThreads(out int mw, out _);
            return mw - w;
        }

        /// <summary>Runs the UI queue until the app is quiet: nothing due, no async void running, no HTTP call
        /// in flight and no pool thread busy, for a short while; or until the timeout.</summary>
        public static void RunUntilIdle(int timeoutMs = 30000, int busyBaseline = 0)
        {
            var end = Now + timeoutMs; long quietSince = -1;
            while (Now < end)
            {
                var a = TakeDue(Now);
                if (a != null) { RunItem(a); quietSince = -1; continue; }
                bool quiet = Interlocked.Read(ref _ops) <= 0 && Interlocked.Read(ref _http) <= 0;
                bool poolQuiet = BusyWorkers() <= busyBaseline && ThreadPool.PendingWorkItemCount == 0;
                if (quiet) { if (quietSince < 0) quietSince = Now; else if (Now - quietSince >= (poolQuiet ? 150 : 10000)) return; }
                else quietSince = -1;
                lock (_lock) Monitor.Wait(_lock, 20);
            }
        }

        /// <summary>Runs the UI queue for the given time (the `wait` command), delayed items included.</summary>
        public static void RunFor(long ms, int busyBaseline = 0)
        {
            var end = Now + ms;
            while (Now < end)
            {
                var a = TakeDue(Now);
                if (a != null) { RunItem(a); continue; }
                lock (_lock) Monitor.Wait(_lock, (int)Math.Max(1, Math.Min(20, end - Now)));
            }
            RunUntilIdle(30000, busyBaseline);
        }

        sealed class DeviceSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                Exception error = null;
                Device.Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
                if (error != null) throw error;
            }
            public override void OperationStarted() => Device.OperationStarted();
            public override void OperationCompleted() => Device.OperationCompleted();
            public override SynchronizationContext CreateCopy() => this;
        }

        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener value)
            {
                if (value.Name == "HttpHandlerDiagnosticListener") value.Subscribe(this, (name, a, b) => true);
            }
            public void OnNext(KeyValuePair<string, object> value)
            {
                if (value.Key == "System.Net.Http.Request") Interlocked.Increment(ref _http);
                else if (value.Key == "System.Net.Http.Response") { Interlocked.Decrement(ref _http); lock (_lock) Monitor.PulseAll(_lock); }
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }

        // ---- recorder ----------------------------------------------------------------------------
        public static void Log(string line) { lock (_notes) _notes.AppendLine(line); }
        /// <summary>
        /// A toast is only recorded as a "toast:" note that appears in the next screen print.
        /// Unlike Android, nothing is drawn, there is no duration, and successive toasts are not
        /// queued one after another.
        /// </summary>
        public static void Toast(string text) => Log("toast: " + text);
        public static void OutsideIntent(string what) => Log("outside: " + what);
        /// <summary>Outside apps this device lacks (e.g. "e-mail app"): starting one throws ActivityNotFoundException.</summary>
        public static readonly HashSet<string> MissingApps = new HashSet<string>();
        public static void LogException(Exception ex)
        {
            if (ex is TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
            var sb = new StringBuilder();
            sb.AppendLine("E/AndroidRuntime: " + ex.GetType().FullName + ": " + ex.Message);
            foreach (var line in (ex.StackTrace ?? "").Split('\n')) if (line.Trim().Length > 0) sb.AppendLine("E/AndroidRuntime:   " + line.Trim());
            if (ex.InnerException != null) sb.AppendLine("E/AndroidRuntime: Caused by: " + ex.InnerException.GetType().FullName + ": " + ex.InnerException.Message);
            Log(sb.ToString().TrimEnd());
        }
        static readonly List<string> _shown = new List<string>();
        /// <summary>An activity that leaves the top before the next print: its name and visible texts are kept for it.</summary>
        internal static void NoteShown(Activity a)
        {
            var texts = a.ContentRoot == null ? new List<string>() : Walk(a.ContentRoot).Select(v => { try { return v.DeviceText; } catch { return null; } })
                .Where(t => !string.IsNullOrEmpty(t)).Take(8).Select(Q).ToList();
            lock (_shown) _shown.Add("  (shown: " + a.GetType().Name + (texts.Count > 0 ? " " + string.Join(" ", texts) : "") + ")");
        }
        public static string TakeNotes() { lock (_notes) { var s = _notes.ToString(); _notes.Clear(); return s; } }

        public static void ShowDialog(Dialog dialog) { if (!_dialogs.Contains(dialog)) _dialogs.Add(dialog); }
        public static void DismissDialog(Dialog dialog) => _dialogs.Remove(dialog);
        internal static void DismissDialogsOf(Context owner)
        {
            foreach (var d in _dialogs.Where(d => d.Context == owner).ToList()) _dialogs.Remove(d);
        }

        // ---- screen ------------------------------------------------------------------------------
        /// <summary>The printed screen: top activity, its visible views, menu, open dialog, notes since last print.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            var notes = TakeNotes();
            if (notes.Length > 0) sb.Append(notes);
            var top = TopActivity;
            if (top == null)
            {
                sb.AppendLine("== (no activity: the app is closed)");
                lock (_shown) { foreach (var line in _shown) sb.AppendLine(line); _shown.Clear(); }
                return sb.ToString();
            }
            sb.AppendLine("== " + top.GetType().Name + (top.Title != null ? "  \"" + top.Title + "\"" : ""));
            var content = top.ContentRoot;
            for (int i = 0; i < content.ChildCount; i++) DumpView(sb, content.GetChildAt(i), 1);
            var menu = (top.OptionsMenu?.Items ?? new List<MenuItem>()).Where(i => i.IsVisible).Select(i => NameOf(i.ItemId) + (i.TitleText != null ? " \"" + i.TitleText + "\"" : "")).ToList();
            if (top is Android.Support.V7.App.AppCompatActivity compat && compat.SupportActionBar?.HomeAsUp == true) menu.Insert(0, "home");
            if (menu.Count > 0) sb.AppendLine("  menu: " + string.Join(", ", menu));
            var dlg = OpenDialog;
            if (dlg != null) sb.Append(dlg.Describe());
            var outer = string.Join(", ", ActivityStack.Activities.Reverse().Skip(1).Select(a => a.GetType().Name));
            if (outer.Length > 0) sb.AppendLine("  (below: " + outer + ")");
            top.ShownSincePrint = false;
            lock (_shown) { foreach (var line in _shown) sb.AppendLine(line); _shown.Clear(); }
            return sb.ToString();
        }

        public static string NameOf(int id)
        {
            if (id == Android.Resource.Id.Home) return "home";
            if (id == Android.Resource.Id.Content) return "content";
            if (id <= 0) return null;
            return Resources != null && Resources.TryName(id, out _, out var name) ? name : "0x" + id.ToString("x");
        }

        static string Q(string s) => s == null ? null : "\"" + s.Replace("\n", "\\n") + "\"";

        static void DumpView(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            string text = null, hint = null, error = null; bool? chk = null; IList<View> rows = null;
            try { text = v.DeviceText; hint = v.DeviceHint; error = v.DeviceError; chk = v.DeviceChecked; rows = v.DeviceRows; }
            catch (Exception ex) { text = "<" + ex.GetType().Name + ">"; }
            bool print = v.Id > 0 || !string.IsNullOrEmpty(text) || !string.IsNullOrEmpty(hint) || !string.IsNullOrEmpty(error) || rows != null;
            int childDepth = depth;
            if (print)
            {
                var line = new StringBuilder(new string(' ', depth * 2));
                line.Append(v.Id > 0 ? NameOf(v.Id) : "-").Append(' ').Append(v.DeviceTypeName);
                if (!string.IsNullOrEmpty(text)) line.Append(' ').Append(Q(text));
                if (!string.IsNullOrEmpty(hint)) line.Append(" hint=").Append(Q(hint));
                if (!string.IsNullOrEmpty(error)) line.Append(" error=").Append(Q(error));
                if (chk.HasValue) line.Append(chk.Value ? " [checked]" : " [unchecked]");
                if (!v.Enabled) line.Append(" [disabled]");
                if (v.Selected) line.Append(" [selected]");
                if (rows != null) line.Append(" rows=").Append(rows.Count);
                sb.AppendLine(line.ToString());
                childDepth = depth + 1;
            }
            if (rows != null)
                for (int i = 0; i < rows.Count; i++)
                {
                    sb.AppendLine(new string(' ', childDepth * 2) + "[" + i + "]");
                    if (rows[i] != null) DumpView(sb, rows[i], childDepth + 1);
                }
            if (v.DeviceDumpChildren && v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) DumpView(sb, g.GetChildAt(i), childDepth);
        }

        /// <summary>Visible views of the current screen (dialog content first when a dialog shows one).</summary>
        public static IEnumerable<View> VisibleViews()
        {
            var roots = new List<View>();
            if (OpenDialog?.ContentView != null) roots.Add(OpenDialog.ContentView);
            if (TopActivity?.ContentRoot != null) roots.Add(TopActivity.ContentRoot);
            foreach (var r in roots) foreach (var v in Walk(r)) yield return v;
        }

        static IEnumerable<View> Walk(View v)
        {
            if (v == null || v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            IList<View> rows = null;
            try { rows = v.DeviceRows; } catch { }
            if (rows != null) foreach (var r in rows) foreach (var c in Walk(r)) yield return c;
            if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) foreach (var c in Walk(g.GetChildAt(i))) yield return c;
        }

        /// <summary>Finds a visible view by id name (as in the layout, e.g. ET_Email), "NAME#N" for the N-th (0-based)
        /// visible view with that id, or by its text.</summary>
        public static View FindVisible(string idName)
        {
            var views = VisibleViews().ToList();
            int nth = 0, hash = idName.LastIndexOf('#');
            if (hash > 0 && int.TryParse(idName.Substring(hash + 1), out nth)) idName = idName.Substring(0, hash); else nth = 0;
            var byId = views.Where(v => v.Id > 0 && string.Equals(NameOf(v.Id), idName, StringComparison.Ordinal)).ToList();
            if (byId.Count == 0) byId = views.Where(v => v.Id > 0 && string.Equals(NameOf(v.Id), idName, StringComparison.OrdinalIgnoreCase)).ToList();
            if (byId.Count == 0) byId = views.Where(v => { try { return v.DeviceText == idName; } catch { return false; } }).ToList();
            return nth < byId.Count ? byId[nth] : null;
        }

        public static IEnumerable<Type> AppTypes()
        {
            foreach (var asm in AppAssemblies)
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types) yield return t;
            }
        }
    }
}
