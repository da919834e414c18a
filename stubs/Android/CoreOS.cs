// Android device stand-in: Android.OS (Bundle, Handler/Looper on the device's UI thread, Build, Environment with the
// external storage in the device's data directory), Android.Net.Uri and Android.Preferences.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.OS
{
    public interface IBinder { }
    public class Binder : Java.Lang.Object, IBinder { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other._map) _map[kv.Key] = kv.Value; }
        public ICollection<string> KeySet() => _map.Keys.ToList();
        public bool ContainsKey(string key) => _map.ContainsKey(key);
        public bool IsEmpty => _map.Count == 0;
        public void Remove(string key) => _map.Remove(key);
        public void Clear() => _map.Clear();
        public void PutAll(Bundle other) { foreach (var kv in other._map) _map[kv.Key] = kv.Value; }
        internal void Put(string key, object value) => _map[key] = value;
        internal object GetRaw(string key) => _map.TryGetValue(key, out var v) ? v : null;
        public Java.Lang.Object Get(string key) => GetRaw(key) switch { null => null, Java.Lang.Object o => o, string str => new Java.Lang.String(str), var v => new Java.Lang.Object(v) };
        T Get<T>(string key, T def) => _map.TryGetValue(key, out var v) && v is T t ? t : def;
        public void PutString(string key, string value) => _map[key] = value;
        public void PutLong(string key, long value) => _map[key] = value;
        public void PutBoolean(string key, bool value) => _map[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public override string ToString() => "Bundle[{" + string.Join(", ", _map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }

    /// <summary>Runs its callbacks on the device's UI thread.</summary>
    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// Unlike Android, where this constructor binds to the calling thread's Looper and throws
        /// on a thread without one, every Handler here posts to the device's UI thread. Post and
        /// PostDelayed also always return true, where Android returns false once the looper is
        /// quitting.
        /// </summary>
        public Handler() { }
        public bool Post(Action action) { Device.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Device.PostDelayed(action, delayMillis); return true; }
        public void RemoveCallbacks(Action action) => Device.RemoveCallbacks(action);
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at Pie (API 28) on every run, where a device reports its own level, so each
            /// version check always gives the same answer.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public class FileUriExposedException : Java.Lang.RuntimeException
    {
        public FileUriExposedException(string message) : base(message) { }
    }

    public static class Environment
    {
        /// <summary>The "sd card": a folder in the device's data directory.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get { var p = System.IO.Path.Combine(Device.DataDir, "sdcard"); System.IO.Directory.CreateDirectory(p); return new Java.IO.File(p); }
        }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => uriString == null ? throw new ArgumentNullException(nameof(uriString)) : new StringUri(uriString);
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);
        public static readonly Uri Empty = new StringUri("");
        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        public abstract string GetQueryParameter(string key);
        public abstract override string ToString();
        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();

        sealed class StringUri : Uri
        {
            readonly string _s;
            readonly System.Uri _u;
            public StringUri(string s) { _s = s; System.Uri.TryCreate(s, UriKind.Absolute, out _u); }
            public override string Scheme => _u?.Scheme ?? (_s.Contains(':') ? _s.Substring(0, _s.IndexOf(':')) : null);
            public override string Host => _u == null ? null : _u.Host.Length > 0 ? _u.Host : null;
            public override string Path => _u == null ? _s : System.Uri.UnescapeDataString(_u.AbsolutePath);
            public override string GetQueryParameter(string key)
            {
                if (_u == null || _u.Query.Length < 2) return null;
                foreach (var part in _u.Query.Substring(1).Split('&'))
                {
                    var i = part.IndexOf('=');
                    var k = System.Uri.UnescapeDataString((i < 0 ? part : part.Substring(0, i)).Replace('+', ' '));
                    if (k == key) return i < 0 ? "" : System.Uri.UnescapeDataString(part.Substring(i + 1).Replace('+', ' '));
                }
                return null;
            }
            public override string ToString() => _s;
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
            => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}
