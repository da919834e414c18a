// Android device stand-in: Android.App — Activity and its stack and lifecycle, Application, the manifest attributes,
// PendingIntent/TaskStackBuilder, AlarmManager, NotificationManager, dialogs (AlertDialog, date and time pickers,
// DialogFragment).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        /// <summary>
        /// The theme resource id is ignored in this stub; Android's ContextThemeWrapper applies
        /// that theme to the context.
        /// </summary>
        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Activity : ContextThemeWrapper
    {
        ContentFrame _content;
        internal readonly Android.OS.Binder WindowBinder = new Android.OS.Binder();
        internal bool Created, Started, Resumed;
        FragmentManager _fragmentManager;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public Application Application => Device.App;
        public bool IsDestroyed { get; internal set; }
        public bool IsFinishing { get; internal set; }
        public Android.App.FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public MenuInflater MenuInflater => new MenuInflater(this);
        public Menu OptionsMenu { get; internal set; }
        /// <summary>The window's content frame (id android:content): what the device prints.</summary>
        public ViewGroup ContentRoot => _content ??= new ContentFrame(this);

        public virtual void SetContentView(int layoutResID) { ContentRoot.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, ContentRoot, true); }
        public virtual void SetContentView(View view) { ContentRoot.RemoveAllViews(); ContentRoot.AddView(view); }
        public View FindViewById(int id) => _content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public void RunOnUiThread(Action action) => Device.RunOnUi(action);
        public void SetTitle(int resId) => Title = GetString(resId);

        public virtual void Finish() { if (IsFinishing) return; IsFinishing = true; ActivityStack.Finish(this); }
        public virtual void OnBackPressed() => Finish();
        /// <summary>
        /// Empty in this stub, so no transition is chosen; on Android this sets the enter and exit
        /// animations for the activity switch.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void RequestPermissions(string[] permissions, int requestCode) => Permissions.Request(permissions, requestCode, (p, g) => OnRequestPermissionsResult(requestCode, p, g));

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>
        /// OnCreate always gets a null bundle here, since this stub never recreates an activity;
        /// Android passes the saved state when it recreates one.
        /// </summary>
        internal void PerformCreate() { Created = true; OnCreate(null); }
        internal void PerformStart() { Started = true; ExecutePendingFragments(); OnStart(); DispatchFragments(FragmentState.Started); }
        internal bool ShownSincePrint;
        internal void PerformResume() { Resumed = true; ShownSincePrint = true; OnResume(); DispatchFragments(FragmentState.Resumed); }
        internal void PerformPause() { Resumed = false; if (ShownSincePrint) Device.NoteShown(this); ShownSincePrint = false; DispatchFragments(FragmentState.Started); OnPause(); }
        internal void PerformStop() { Started = false; DispatchFragments(FragmentState.Created); OnStop(); }
        internal void PerformDestroy() { IsDestroyed = true; DispatchFragments(FragmentState.Destroyed); OnDestroy(); }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal virtual void DispatchFragments(FragmentState state) { }
        internal virtual void ExecutePendingFragments() { }

        sealed class ContentFrame : ViewGroup
        {
            public ContentFrame(Context c) : base(c) { Id = Android.Resource.Id.Content; }
            public override string DeviceTypeName => "content";
        }
    }

    internal enum FragmentState { Destroyed = 0, Created = 1, Started = 2, Resumed = 3 }

    /// <summary>The device's activity stack (bottom to top) and the lifecycle calls Android makes on it.</summary>
    public static class ActivityStack
    {
        static readonly List<Activity> _stack = new List<Activity>();
        public static IReadOnlyList<Activity> Activities => _stack;
        public static Activity Top => _stack.Count > 0 ? _stack[_stack.Count - 1] : null;
        internal static void Reset() => _stack.Clear();

        public static void Start(Context from, Intent intent)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            // As on Android 7+ for an app that targets it: a file:// URI may not leave the app (a FileProvider's content:// may).
            var data = (intent.Action == Intent.ActionChooser ? intent.ChooserTarget : intent)?.Data;
            if (data?.Scheme == "file") throw new Android.OS.FileUriExposedException(data + " exposed beyond app through Intent.getData()");
            // A chooser intent is only logged through Device.OutsideIntent and no chooser appears;
            // Android shows the system share sheet and starts the app the user picks.
            if (intent.Action == Intent.ActionChooser) { Device.OutsideIntent("share chooser: " + intent.Describe()); return; }
            var type = intent.TargetType ?? Resolve(intent);
            if (type == null)
            {
                // Intents for other apps, like a browser or e-mail app, are only logged here.
                // ActivityNotFoundException, which Android throws when no app handles an intent,
                // comes only for kinds listed in Device.MissingApps or for intents that are not
                // outside ones.
                if (IsOutside(intent) && !Device.MissingApps.Contains(OutsideName(intent))) { Device.OutsideIntent(OutsideName(intent) + ": " + intent.Describe()); return; }
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            }
            if (!typeof(Activity).IsAssignableFrom(type)) throw new ActivityNotFoundException(type.FullName + " is not an activity");
            if (!(from is Activity) && !intent.Flags.HasFlag(ActivityFlags.NewTask) && from != null)
                throw new Java.Lang.RuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
            Device.Post(() => Launch(type, intent));
        }

        static bool IsOutside(Intent i) =>
            i.Action == Intent.ActionView || i.Action == Intent.ActionSend || i.Action == Intent.ActionSendto || i.Action == Intent.ActionDial
            || (i.Action == Intent.ActionMain && i.Selector != null);
        static string OutsideName(Intent i)
        {
            var cats = i.Selector?.Categories ?? i.Categories;
            if (cats.Contains(Intent.CategoryAppEmail) || i.Data?.Scheme == "mailto" || i.Action == Intent.ActionSendto) return "e-mail app";
            if (cats.Contains(Intent.CategoryAppBrowser) || i.Data?.Scheme == "http" || i.Data?.Scheme == "https") return "browser";
            if (i.Type == "application/pdf") return "PDF viewer";
            return "other app";
        }

        /// <summary>An implicit intent matched against the [IntentFilter]s of the app's activities.</summary>
        public static Type Resolve(Intent intent)
        {
            // Only this app's activities are searched and the first match wins, with the filter's
            // Priority never read. Android searches every installed app and lets the user choose
            // when several match.
            foreach (var t in Device.AppTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract))
                foreach (IntentFilterAttribute f in t.GetCustomAttributes(typeof(IntentFilterAttribute), false))
                    if (Matches(f, intent, true)) return t;
            return null;
        }

        internal static bool Matches(IntentFilterAttribute f, Intent intent, bool activity)
        {
            if (!f.Actions.Contains(intent.Action)) return false;
            var cats = f.Categories ?? new string[0];
            if (activity && intent.Categories.Concat(new[] { Intent.CategoryDefault }).Any(c => !cats.Contains(c))) return false;
            var res = Device.Resources;
            string scheme = f.DataScheme == null ? null : res.ResolveText(f.DataScheme), host = f.DataHost == null ? null : res.ResolveText(f.DataHost);
            // The intent's MIME type is never compared here. Android's matching also rejects an
            // intent whose type the filter does not list.
            if (intent.Data == null) return scheme == null;
            // Scheme and host are compared ignoring case in this stub; Android's intent filter
            // matching of both is case-sensitive.
            if (scheme == null || !string.Equals(scheme, intent.Data.Scheme, StringComparison.OrdinalIgnoreCase)) return false;
            if (host != null && !string.Equals(host, intent.Data.Host, StringComparison.OrdinalIgnoreCase)) return false;
            if (f.DataPathPrefix != null && !(intent.Data.Path ?? "").StartsWith(res.ResolveText(f.DataPathPrefix))) return false;
            return true;
        }

        static void Launch(Type type, Intent intent)
        {
            var attr = type.GetCustomAttribute<ActivityAttribute>(false);
            // Among launch modes only SingleTop is honoured. SingleTask and SingleInstance start a
            // new instance here, where Android would reuse the existing one in its task.
            bool singleTop = attr?.LaunchMode == LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop);
            if (intent.Flags.HasFlag(ActivityFlags.NewTask) && intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (var a in _stack.ToList()) { a.IsFinishing = true; Remove(a, false); }
            }
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                int idx = _stack.FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
                if (idx >= 0)
                {
                    foreach (var a in _stack.Skip(idx + 1).Reverse().ToList()) { a.IsFinishing = true; Remove(a, false); }
                    var existing = _stack[idx];
                    if (singleTop) { Redeliver(existing, intent); return; }
                    existing.IsFinishing = true; Remove(existing, false);
                }
            }
            var top = Top;
            if (singleTop && top != null && top.GetType() == type && !top.IsFinishing) { Redeliver(top, intent); return; }

            if (top != null && top.Resumed) Guard(top, top.PerformPause);
            Activity created;
            // A constructor failure is logged and the previous activity resumed, and the launch is
            // dropped; on Android such an exception crashes the app.
            try { created = (Activity)Activator.CreateInstance(type, true); }
            catch (Exception ex) { Device.LogException(ex); if (top != null && !top.Resumed) Guard(top, top.PerformResume); return; }
            created.Intent = intent;
            _stack.Add(created);
            // An exception in OnCreate is printed and the half-made activity stays on top without being started.
            if (!Guard(created, created.PerformCreate)) return;
            if (created.IsFinishing)
            {
                if (top != null && Top == top && !top.Resumed) Guard(top, top.PerformResume);
                return;
            }
            Guard(created, () => created.PerformStart());
            Guard(created, created.PerformResume);
            CreateMenu(created);
            if (top != null && top.Started && Top != top)
            {
                Guard(top, top.PerformStop);
                if (top.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true || top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) top.Finish();
            }
        }

        static void Redeliver(Activity a, Intent intent)
        {
            bool wasResumed = a.Resumed;
            if (wasResumed) Guard(a, a.PerformPause);
            Guard(a, () => a.PerformNewIntent(intent));
            if (!a.Started) Guard(a, () => a.PerformStart());
            Guard(a, a.PerformResume);
            CreateMenu(a);
        }

        internal static void CreateMenu(Activity a)
        {
            // A fresh menu is built and OnCreateOptionsMenu called each time an activity comes to
            // the top, and its return value is ignored. Android calls it once, and again only
            // after the menu is invalidated, and hides the menu when it returns false.
            var menu = new Menu();
            Guard(a, () => { a.OnCreateOptionsMenu(menu); });
            a.OptionsMenu = menu;
        }

        static bool Guard(Activity a, Action step)
        {
            // Every lifecycle step runs through here, so its exception is logged and swallowed and
            // the stub carries on; on Android an uncaught exception in a callback ends the app
            // process.
            try { step(); return true; }
            catch (Exception ex)
            {
                Device.LogException(ex);
                return false;
            }
        }

        internal static void Finish(Activity a) => Device.Post(() => Remove(a, true));

        static void Remove(Activity a, bool resumeNext)
        {
            if (!_stack.Contains(a) || a.IsDestroyed) return;
            bool wasTop = a == Top;
            if (a.Resumed) Guard(a, a.PerformPause);
            _stack.Remove(a);
            var next = Top;
            if (wasTop && resumeNext && next != null && !next.Resumed)
            {
                if (!next.Started) Guard(next, () => next.PerformStart());
                Guard(next, next.PerformResume);
                CreateMenu(next);
            }
            if (a.Started) Guard(a, a.PerformStop);
            if (a.Created) Guard(a, a.PerformDestroy); else a.IsDestroyed = true;
            Device.DismissDialogsOf(a);
        }

        /// <summary>The back key: cancels an open dialog, else the top activity's OnBackPressed.</summary>
        public static void Back()
        {
            var d = Device.OpenDialog;
            if (d != null) { if (d.Cancelable) d.Cancel(); return; }
            Top?.OnBackPressed();
        }
    }

    internal static class Permissions
    {
        static readonly HashSet<string> _granted = new HashSet<string>();
        public static Permission Check(string p) { lock (_granted) return _granted.Contains(p) ? Permission.Granted : Permission.Denied; }
        public static void Request(string[] perms, int requestCode, Action<string[], Permission[]> result)
        {
            // Every requested permission is granted at once, with no prompt, and the result is
            // posted with all Granted; Android asks the user for dangerous permissions and may
            // report Denied.
            lock (_granted) foreach (var p in perms) _granted.Add(p);
            Device.Log("permission granted: " + string.Join(", ", perms.Select(p => p.Replace("android.permission.", ""))));
            Device.Post(() => result(perms, perms.Select(_ => Permission.Granted).ToArray()));
        }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static Context Context => Device.App;
        public virtual void OnCreate() { }
    }

    // ---- manifest attributes ----
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public Type ParentActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions ?? new string[0]; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }

    // ---- pending intents, task stacks, alarms ----
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        enum Kind { Activities, Broadcast }
        static readonly List<PendingIntent> _live = new List<PendingIntent>();
        readonly Kind _kind;
        readonly int _requestCode;
        Intent[] _intents;
        PendingIntentFlags _flags;
        Context _context;
        public bool IsCanceled { get; private set; }
        PendingIntent(Kind kind, Context context, int requestCode, Intent[] intents, PendingIntentFlags flags) { _kind = kind; _context = context; _requestCode = requestCode; _intents = intents; _flags = flags; }

        static string Key(Kind k, int rc, Intent i) => k + "|" + rc + "|" + i.Action + "|" + i.Data + "|" + i.Type + "|" + i.TargetType?.FullName + "|" + string.Join(",", i.Categories);
        internal string Key() => Key(_kind, _requestCode, _intents[_intents.Length - 1]);

        static PendingIntent Get(Kind kind, Context context, int rc, Intent[] intents, PendingIntentFlags flags)
        {
            var key = Key(kind, rc, intents[intents.Length - 1]);
            lock (_live)
            {
                var existing = _live.FirstOrDefault(p => p.Key() == key);
                if (existing != null)
                {
                    if (flags.HasFlag(PendingIntentFlags.CancelCurrent)) existing.Cancel();
                    else
                    {
                        if (flags.HasFlag(PendingIntentFlags.UpdateCurrent)) existing._intents = intents.Select(i => new Intent(i)).ToArray();
                        return existing;
                    }
                }
                if (flags.HasFlag(PendingIntentFlags.NoCreate)) return null;
                var p = new PendingIntent(kind, context, rc, intents.Select(i => new Intent(i)).ToArray(), flags);
                _live.Add(p);
                return p;
            }
        }
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(Kind.Broadcast, context, requestCode, new[] { intent }, flags);
        public static PendingIntent GetActivities(Context context, int requestCode, Intent[] intents, PendingIntentFlags flags) => Get(Kind.Activities, context, requestCode, intents, flags);
        internal static void Reset() { lock (_live) _live.Clear(); }

        public void Cancel() { IsCanceled = true; lock (_live) _live.Remove(this); }

        public void Send()
        {
            if (IsCanceled) throw new CanceledException();
            if (_flags.HasFlag(PendingIntentFlags.OneShot)) Cancel();
            var ctx = Device.App ?? _context;
            switch (_kind)
            {
                case Kind.Broadcast: BroadcastRegistry.Send(ctx, new Intent(_intents[0]), BroadcastRegistry.Global); break;
                case Kind.Activities:
                    for (int n = 0; n < _intents.Length; n++)
                    {
                        var it = new Intent(_intents[n]);
                        it.AddFlags(n == 0 ? ActivityFlags.NewTask | ActivityFlags.ClearTask : ActivityFlags.NewTask);
                        ActivityStack.Start(ctx, it);
                    }
                    break;
            }
        }
        public string Describe() => _kind + " " + string.Join(" → ", _intents.Select(i => i.Describe()));

        public class CanceledException : Exception { public CanceledException() : base("PendingIntent was canceled") { } }
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        readonly Context _context;
        readonly List<Intent> _intents = new List<Intent>();
        TaskStackBuilder(Context context) { _context = context; }
        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);
        public TaskStackBuilder AddNextIntent(Intent nextIntent) { _intents.Add(nextIntent); return this; }
        public TaskStackBuilder AddNextIntentWithParentStack(Intent nextIntent)
        {
            var parents = new List<Intent>();
            for (var t = nextIntent.TargetType?.GetCustomAttribute<ActivityAttribute>()?.ParentActivity; t != null; t = t.GetCustomAttribute<ActivityAttribute>()?.ParentActivity)
                parents.Insert(0, new Intent(_context, t));
            _intents.AddRange(parents); _intents.Add(nextIntent);
            return this;
        }
        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags) => PendingIntent.GetActivities(_context, requestCode, _intents.ToArray(), flags);
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    public class AlarmManager : Java.Lang.Object
    {
        public sealed class Alarm { public AlarmType Type; public long TriggerAtMillis; public long IntervalMillis; public PendingIntent Operation; }
        public static readonly List<Alarm> Alarms = new List<Alarm>();
        void Add(AlarmType type, long at, long interval, PendingIntent op)
        {
            lock (Alarms) { Alarms.RemoveAll(a => a.Operation.IsCanceled || a.Operation.Key() == op.Key()); Alarms.Add(new Alarm { Type = type, TriggerAtMillis = at, IntervalMillis = interval, Operation = op }); }
        }
        /// <summary>
        /// The type is only stored and nothing fires at the trigger time; alarms go off only when
        /// FireAll is called. Android delivers them once the trigger time is reached.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Add(type, triggerAtMillis, 0, operation);
        public void Cancel(PendingIntent operation) { lock (Alarms) Alarms.RemoveAll(a => a.Operation.IsCanceled || a.Operation.Key() == operation.Key()); }

        /// <summary>Fires every alarm that is set (the `alarms` command): repeating ones move on, others go.</summary>
        public static int FireAll()
        {
            List<Alarm> due;
            lock (Alarms) { Alarms.RemoveAll(a => a.Operation.IsCanceled); due = Alarms.OrderBy(a => a.TriggerAtMillis).ToList(); }
            foreach (var a in due)
            {
                Device.Log("alarm fired: " + DateTimeOffset.FromUnixTimeMilliseconds(a.TriggerAtMillis).ToLocalTime().ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " " + a.Operation.Describe());
                lock (Alarms) { if (a.IntervalMillis > 0) a.TriggerAtMillis += a.IntervalMillis; else Alarms.Remove(a); }
                try { a.Operation.Send(); } catch (Exception ex) { Device.LogException(ex); }
            }
            return due.Count;
        }
    }

    // ---- notifications ----
    [Flags] public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }
    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }
    public enum NotificationPriority { Min = -2, Low = -1, Default = 0, High = 1, Max = 2 }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string BigText { get; internal set; }
        public int SmallIcon { get; internal set; }
        public int Priority { get; internal set; }
        public int Defaults { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public static readonly List<(int id, Notification n)> Posted = new List<(int, Notification)>();
        public static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
        public void CreateNotificationChannel(NotificationChannel channel) { lock (Channels) Channels[channel.Id] = channel; }
        public void Notify(int id, Notification notification)
        {
            lock (Posted) { Posted.RemoveAll(p => p.id == id); Posted.Add((id, notification)); }
            Device.Log("notification " + id + ": \"" + notification.Title + "\" " + (notification.BigText ?? notification.Text));
        }
        public void Cancel(int id) { lock (Posted) Posted.RemoveAll(p => p.id == id); }

        /// <summary>Taps notification N (its id): performs its content intent; auto-cancel removes it.</summary>
        public static void Tap(int id)
        {
            (int id, Notification n) entry;
            lock (Posted) entry = Posted.FirstOrDefault(p => p.id == id);
            if (entry.n == null) throw new ArgumentException("no notification " + id + " (posted: " + string.Join(", ", Posted.Select(p => p.id)) + ")");
            if (entry.n.AutoCancel) lock (Posted) Posted.Remove(entry);
            entry.n.ContentIntent?.Send();
        }
    }

    // ---- dialogs ----
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly List<IDialogInterfaceOnDismissListener> _dismiss = new List<IDialogInterfaceOnDismissListener>();
        IDialogInterfaceOnCancelListener _cancel;
        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// The theme resource id is dropped in this stub; Android's Dialog builds its window with
        /// that theme.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }
        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public string TitleText { get; protected set; }
        public bool Cancelable { get; private set; } = true;
        public View ContentView { get; private set; }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public virtual void SetTitle(string title) => TitleText = title;
        public void SetTitle(int titleId) => TitleText = Context.GetString(titleId);
        /// <summary>
        /// The feature is ignored and true returned. Android applies the window feature, for
        /// instance removing the title, and returns whether it is supported.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(View view) => ContentView = view;
        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.From(Context).Inflate(layoutResID, null);
        public View FindViewById(int id) => ContentView?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener l) { if (l != null) _dismiss.Add(l); }
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener l) => _cancel = l;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        bool _created;
        public virtual void Show()
        {
            if (IsShowing) return;
            if (!_created) { _created = true; OnCreate(null); }
            IsShowing = true; Device.ShowDialog(this);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false; Device.DismissDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
            foreach (var l in _dismiss.ToList()) l.OnDismiss(this);
        }
        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            _cancel?.OnCancel(this);
            Dismiss();
        }
        public void Hide() { IsShowing = false; Device.DismissDialog(this); }

        /// <summary>How `show` prints this dialog.</summary>
        public virtual string Describe()
        {
            var s = "  dialog " + GetType().Name + (string.IsNullOrEmpty(TitleText) ? "" : " \"" + TitleText + "\"") + "\n";
            return s;
        }
        /// <summary>`dialog positive|negative|neutral [VALUE]`.</summary>
        public virtual void DeviceButton(string which, string value) => throw new InvalidOperationException(GetType().Name + " has no " + which + " button");
    }

    public class AlertDialog : Dialog
    {
        internal readonly Dictionary<DialogButtonType, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();
        public AlertDialog(Context context) : base(context) { }
        public AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        public string Message { get; private set; }
        public void SetMessage(string message) => Message = message;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => Buttons[(DialogButtonType)whichButton] = (text, handler);
        internal void SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) => Buttons[which] = (text, handler);

        public override string Describe()
        {
            var s = base.Describe();
            if (!string.IsNullOrEmpty(Message)) s += "    \"" + Message.Replace("\n", "\\n") + "\"\n";
            foreach (var b in Buttons.OrderBy(b => b.Key)) s += "    [" + b.Key.ToString().ToLowerInvariant() + "] \"" + b.Value.text + "\"\n";
            return s;
        }
        public override void DeviceButton(string which, string value)
        {
            if (!Enum.TryParse<DialogButtonType>(which, true, out var type) || !Buttons.TryGetValue(type, out var b))
                throw new InvalidOperationException("the dialog has no " + which + " button");
            OnButton(type, value);
            b.handler?.Invoke(this, new DialogClickEventArgs((int)type));
            Dismiss();
        }
        protected virtual void OnButton(DialogButtonType type, string value) { }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener _listener;
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : this(context, 0, listener, year, month, dayOfMonth) { }
        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context, themeResId)
        {
            _listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            // Button texts are fixed English here, where Android uses its localized OK and Cancel
            // strings.
            SetButton(DialogButtonType.Positive, "OK", null);
            SetButton(DialogButtonType.Negative, "Cancel", null);
        }
        public DatePicker DatePicker { get; }
        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);
        public override string Describe() => base.Describe() + "    date " + new DateTime(DatePicker.Year, DatePicker.Month + 1, DatePicker.DayOfMonth).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\n";
        protected override void OnButton(DialogButtonType type, string value)
        {
            if (type != DialogButtonType.Positive) return;
            if (value != null)
            {
                var d = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                var ms = (long)(d - new DateTime(1970, 1, 1).ToLocalTime()).TotalMilliseconds;
                if (DatePicker.MinDate != 0 && ms < DatePicker.MinDate) d = new DateTime(1970, 1, 1).ToLocalTime().AddMilliseconds(DatePicker.MinDate).Date;
                if (DatePicker.MaxDate != 0 && ms > DatePicker.MaxDate) d = new DateTime(1970, 1, 1).ToLocalTime().AddMilliseconds(DatePicker.MaxDate).Date;
                DatePicker.UpdateDate(d.Year, d.Month - 1, d.Day);
            }
            _listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
        }
        public interface IOnDateSetListener { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly IOnTimeSetListener _listener;
        readonly TimePicker _picker;
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : this(context, 0, listener, hourOfDay, minute, is24HourView) { }
        /// <summary>
        /// is24HourView is ignored and Describe always prints 24-hour HH:mm; Android shows a
        /// 12-hour picker with AM/PM when it is false.
        /// </summary>
        public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context, themeResId)
        {
            _listener = listener;
            _picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            SetButton(DialogButtonType.Positive, "OK", null);
            SetButton(DialogButtonType.Negative, "Cancel", null);
        }
        public override string Describe() => base.Describe() + "    time " + _picker.Hour.ToString("00") + ":" + _picker.Minute.ToString("00") + "\n";
        protected override void OnButton(DialogButtonType type, string value)
        {
            if (type != DialogButtonType.Positive) return;
            if (value != null) { var t = TimeSpan.ParseExact(value, @"h\:mm", CultureInfo.InvariantCulture); _picker.Hour = t.Hours; _picker.Minute = t.Minutes; }
            _listener?.OnTimeSet(_picker, _picker.Hour, _picker.Minute);
        }
        public interface IOnTimeSetListener { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }
    }

    /// <summary>The framework fragment manager: only what DialogFragment.Show needs.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity) { Activity = activity; }
        internal Activity Activity { get; }
    }

    public class DialogFragment : Java.Lang.Object
    {
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Activity Activity { get; private set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public string Tag { get; private set; }
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Activity; Tag = tag;
            // The fragment is never added to the manager, so it gets no view and no lifecycle
            // beyond OnCreate and OnCreateDialog. Android commits a fragment transaction that adds
            // it under the tag.
            Device.Post(() =>
            {
                OnCreate(null);
                Dialog = OnCreateDialog(null);
                Dialog.SetCancelable(Cancelable);
                Dialog.Show();
            });
        }
        public void Dismiss() => Dialog?.Dismiss();
    }
}
