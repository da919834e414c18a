// Android device stand-in: Android.Content (+ .PM) — Context, Intent, IntentFilter, broadcasts, SharedPreferences kept
// in a file under the device's data directory, dialog interfaces; the package manager reads the app's manifest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768 }

    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";

        protected Context() { }
        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Resources Resources => Device.Resources;
        public virtual AssetManager Assets => Resources.Assets;
        public virtual string PackageName => Device.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        static Java.IO.File Dir(params string[] parts)
        {
            var p = Path.Combine(new[] { Device.DataDir }.Concat(parts).ToArray());
            Directory.CreateDirectory(p);
            return new Java.IO.File(p);
        }
        public virtual Java.IO.File FilesDir => Dir("files");

        /// <summary>
        /// Only the four service names declared above give an object here, one shared instance
        /// each, created on first use; every other name gives null, while Android supplies many
        /// more services.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => SystemServices.Get(name);

        public virtual void StartActivity(Intent intent) => ActivityStack.Start(this, intent);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void SendBroadcast(Intent intent) => BroadcastRegistry.Send(this, intent, BroadcastRegistry.Global);
        /// <summary>
        /// Always returns null here, whereas Android returns the current sticky broadcast that
        /// matches the filter, if there is one; the filter is kept only for matching actions on
        /// later SendBroadcast calls.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { BroadcastRegistry.Register(BroadcastRegistry.Global, receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastRegistry.Unregister(BroadcastRegistry.Global, receiver);
        /// <summary>
        /// The mode is ignored; the preferences live in a JSON file under the data directory, not
        /// in Android's XML file.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
    }

    /// <summary>
    /// Unlike Android's ContextWrapper, nothing here is forwarded to the base context: resources,
    /// package name, files and services all come from the Context defaults, and the base context
    /// can only be set through the constructor.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context BaseContext { get; }
    }

    internal static class SystemServices
    {
        static readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();
        public static void Reset() { lock (_services) _services.Clear(); }
        public static Java.Lang.Object Get(string name)
        {
            lock (_services)
            {
                if (_services.TryGetValue(name, out var s)) return s;
                s = name switch
                {
                    Context.AlarmService => new AlarmManager(),
                    Context.NotificationService => new NotificationManager(),
                    Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                    Context.LayoutInflaterService => new Android.Views.LayoutInflater(Device.App),
                    _ => null
                };
                if (s != null) _services[name] = s;
                return s;
            }
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, GrantWriteUriPermission = 2, NoHistory = 1073741824, SingleTop = 536870912,
        NewTask = 268435456, MultipleTask = 134217728, ClearTop = 67108864, ForwardResult = 33554432,
        PreviousIsTop = 16777216, ExcludeFromRecents = 8388608, BroughtToFront = 4194304, ReorderToFront = 131072,
        NoAnimation = 65536, ClearTask = 32768, TaskOnHome = 16384
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type) { Type = type; }
        public ComponentName(string pkg, string cls) { ClassName = cls; PackageName = pkg; }
        public Type Type { get; }
        public string ClassName { get => Type?.FullName ?? _cls; private set => _cls = value; }
        string _cls;
        public string PackageName { get; private set; } = Device.PackageName;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryAppBrowser = "android.intent.category.APP_BROWSER";
        public const string CategoryAppEmail = "android.intent.category.APP_EMAIL";

        readonly Bundle _extras = new Bundle();
        readonly List<string> _categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; Selector = o.Selector;
            _extras.PutAll(o._extras); _categories.AddRange(o._categories);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public Intent Selector { get; set; }
        public ICollection<string> Categories => _categories;
        public Type TargetType => Component?.Type;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { if (!_categories.Contains(category)) _categories.Add(category); return this; }

        public Intent PutExtra(string name, bool value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, long value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, float value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, double value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, string value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { _extras.Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { _extras.Put(name, value); return this; }
        /// <summary>
        /// The text is stored as a plain string, so any styling in the sequence is lost; Android
        /// keeps the CharSequence itself.
        /// </summary>
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) { _extras.Put(name, value?.ToString()); return this; }
        public string GetStringExtra(string name) => _extras.GetRaw(name) as string;
        public bool GetBooleanExtra(string name, bool defaultValue) => _extras.GetBoolean(name, defaultValue);
        public int GetIntExtra(string name, int defaultValue) => _extras.GetInt(name, defaultValue);
        /// <summary>
        /// An int stored under the name is widened to long here; Android's getLongExtra treats an
        /// int value as a type mismatch and returns the default.
        /// </summary>
        public long GetLongExtra(string name, long defaultValue) => _extras.GetRaw(name) is int i ? i : _extras.GetLong(name, defaultValue);

        public static Intent CreateChooser(Intent target, string title)
        {
            // Target and title are kept in the ChooserTarget and ChooserTitle properties, not in
            // the extras where Android stores them, so reading the chooser's extras finds neither.
            var i = new Intent(ActionChooser); i.ChooserTarget = target; i.ChooserTitle = title; return i;
        }
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());
        public Intent ChooserTarget { get; private set; }
        public string ChooserTitle { get; private set; }
        public static Intent MakeMainSelectorActivity(string selectorAction, string selectorCategory)
        {
            var i = new Intent(ActionMain); i.AddCategory(CategoryLauncher);
            var sel = new Intent(selectorAction); sel.AddCategory(selectorCategory); i.Selector = sel;
            return i;
        }

        /// <summary>How the device prints an intent: action, data, type, categories, target, extras.</summary>
        public string Describe()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add(Action.Replace("android.intent.action.", "ACTION_"));
            if (Data != null) parts.Add(Data.ToString());
            if (Type != null) parts.Add("type=" + Type);
            if (_categories.Count > 0) parts.Add("categories=" + string.Join("|", _categories.Select(c => c.Replace("android.intent.category.", ""))));
            if (Component != null) parts.Add("component=" + (Component.Type?.Name ?? Component.ClassName));
            if (Selector != null) parts.Add("selector=(" + Selector.Describe() + ")");
            if (ChooserTarget != null) parts.Add("chooser \"" + ChooserTitle + "\" for (" + ChooserTarget.Describe() + ")");
            if (!_extras.IsEmpty) parts.Add("extras=" + string.Join(",", _extras.KeySet().Select(k => k + "=" + Format(_extras.GetRaw(k)))));
            if (Flags != 0) parts.Add("flags=" + Flags);
            return string.Join(" ", parts);
        }
        static string Format(object o) => o is string[] a ? "[" + string.Join(";", a) + "]" : Convert.ToString(o, CultureInfo.InvariantCulture);
        public override string ToString() => "Intent { " + Describe() + " }";
    }

    /// <summary>
    /// Holds actions only: unlike Android's IntentFilter there are no categories, data schemes or
    /// types, so matching in the broadcast registry checks the action alone.
    /// </summary>
    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> _actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { _actions.Add(action); }
        public IEnumerable<string> Actions => _actions;
        public bool HasAction(string action) => _actions.Contains(action);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
    }

    /// <summary>Receivers registered in code (per registry) and declared with [BroadcastReceiver]/[IntentFilter].</summary>
    internal static class BroadcastRegistry
    {
        public static readonly List<(BroadcastReceiver r, IntentFilter f)> Global = new List<(BroadcastReceiver, IntentFilter)>();
        public static readonly List<(BroadcastReceiver r, IntentFilter f)> Local = new List<(BroadcastReceiver, IntentFilter)>();
        public static void Reset() { lock (Global) Global.Clear(); lock (Local) Local.Clear(); SystemServices.Reset(); SharedPreferences.Reset(); }
        public static void Register(List<(BroadcastReceiver r, IntentFilter f)> list, BroadcastReceiver r, IntentFilter f) { lock (list) list.Add((r, f)); }
        public static void Unregister(List<(BroadcastReceiver r, IntentFilter f)> list, BroadcastReceiver r)
        {
            // Context.UnregisterReceiver throws for an unknown receiver; LocalBroadcastManager ignores it.
            lock (list) { if (list.RemoveAll(x => x.r == r) == 0 && list == Global) throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + r); }
        }

        /// <summary>Delivers a broadcast on the UI thread: explicit → a new instance of the receiver class;
        /// implicit → registered receivers whose filter has the action, plus manifest receivers.</summary>
        public static bool Send(Context context, Intent intent, List<(BroadcastReceiver r, IntentFilter f)> list)
        {
            var targets = new List<BroadcastReceiver>();
            if (intent.TargetType != null)
            {
                if (!typeof(BroadcastReceiver).IsAssignableFrom(intent.TargetType)) throw new ArgumentException(intent.TargetType.Name + " is not a BroadcastReceiver");
                targets.Add((BroadcastReceiver)Activator.CreateInstance(intent.TargetType, true));
            }
            else
            {
                lock (list) targets.AddRange(list.Where(x => x.f.HasAction(intent.Action)).Select(x => x.r));
                if (list == Global)
                    foreach (var t in Device.AppTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract))
                        if (t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                            targets.Add((BroadcastReceiver)Activator.CreateInstance(t, true));
            }
            foreach (var r in targets) Device.Post(() => r.OnReceive(Device.App ?? context, intent));
            return targets.Count > 0;
        }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
        void Apply();
    }

    /// <summary>SharedPreferences kept in DataDir/shared_prefs/&lt;name&gt;.json, written on Commit/Apply.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> _open = new Dictionary<string, SharedPreferences>();
        public static void Reset() { lock (_open) _open.Clear(); }
        public static SharedPreferences Get(string name) { lock (_open) return _open.TryGetValue(name, out var p) ? p : _open[name] = new SharedPreferences(name); }

        readonly string _file;
        readonly Dictionary<string, object> _map = new Dictionary<string, object>();
        SharedPreferences(string name)
        {
            _file = Path.Combine(Device.DataDir, "shared_prefs", name + ".json");
            if (!File.Exists(_file)) return;
            foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(_file)))
                _map[kv.Key] = kv.Value[0] switch
                {
                    "bool" => bool.Parse(kv.Value[1]),
                    "long" => long.Parse(kv.Value[1], CultureInfo.InvariantCulture),
                    _ => (object)kv.Value[1]
                };
        }
        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            Dictionary<string, string[]> data;
            lock (_map) data = _map.ToDictionary(kv => kv.Key, kv => new[] { kv.Value switch { bool _ => "bool", long _ => "long", _ => "string" }, Convert.ToString(kv.Value, CultureInfo.InvariantCulture) });
            File.WriteAllText(_file, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }
        T Read<T>(string key, T def)
        {
            lock (_map)
            {
                if (!_map.TryGetValue(key, out var v)) return def;
                if (v is T t) return t;
                // Android throws Java's ClassCastException on a value of another type; this stub
                // throws InvalidCastException instead, e.g. GetLong on a key saved by PutString.
                throw new InvalidCastException("SharedPreferences: " + key + " is a " + v.GetType().Name + ", not " + typeof(T).Name);
            }
        }
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) => Read(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences _p;
            readonly List<Action<Dictionary<string, object>>> _changes = new List<Action<Dictionary<string, object>>>();
            public Editor(SharedPreferences p) { _p = p; }
            ISharedPreferencesEditor Put(string key, object value) { _changes.Add(m => { if (value == null) m.Remove(key); else m[key] = value; }); return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            /// <summary>
            /// Commit writes the file synchronously and returns true; a failed write throws instead
            /// of returning false as on Android.
            /// </summary>
            public bool Commit()
            {
                lock (_p._map) { foreach (var c in _changes) c(_p._map); }
                _changes.Clear(); _p.Save(); return true;
            }
            /// <summary>
            /// Android's Apply updates memory at once and writes to disk in the background; here it
            /// is the same synchronous write as Commit.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    public interface IDialogInterface
    {
        void Dismiss();
        void Cancel();
    }
    public interface IDialogInterfaceOnCancelListener { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener { void OnDismiss(IDialogInterface dialog); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }
}

namespace Android.Content.PM
{
    [Flags] public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192, FontScale = 1073741824 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; internal set; }
        public string VersionName { get; internal set; }
        public string PackageName { get; internal set; }
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new ManifestPackageManager();
        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);

        public class NameNotFoundException : Exception { public NameNotFoundException(string message) : base(message) { } }

        sealed class ManifestPackageManager : PackageManager
        {
            public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
            {
                // Only this app's own package is known, and any other name throws
                // NameNotFoundException, whereas Android can also describe other installed
                // packages; the flags argument is ignored.
                if (packageName != Device.PackageName) throw new NameNotFoundException(packageName);
                var m = Device.Manifest;
                string A(string n) => m == null ? null : Resources.Attr(m, n);
                return new PackageInfo { PackageName = packageName, VersionCode = int.TryParse(A("versionCode"), out var vc) ? vc : 1, VersionName = A("versionName") ?? "1.0" };
            }
        }
    }
}
