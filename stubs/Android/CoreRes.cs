// Android device stand-in: Android.Content.Res — the app's resources resolved by name through its Resource class
// and read at run time from the Resources/ XML files (values, layouts, menus); plus Android.Resource and Manifest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 2 (320 dpi) for every run, where a device reports its own screen density; dp
        /// and sp sizes below scale by it.
        /// </summary>
        public const float Density = 2f;
        readonly Dictionary<int, (string kind, string name)> _byId = new Dictionary<int, (string, string)>();
        readonly Dictionary<string, Dictionary<string, int>> _byName = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<string, XElement> _values = new Dictionary<string, XElement>();
        readonly Dictionary<string, XElement> _xmlCache = new Dictionary<string, XElement>();
        int _nextDynamicId = 0x7f3f0000;
        public string Directory { get; }
        DisplayMetrics _metrics;

        public Resources(Type resourceClass, string directory)
        {
            Directory = directory;
            if (resourceClass != null)
                foreach (var nested in resourceClass.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var kind = KindOf(nested.Name);
                    if (kind == null) continue;
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.FieldType != typeof(int)) continue;
                        int v = (int)f.GetValue(null);
                        if (!_byName.TryGetValue(kind, out var map)) _byName[kind] = map = new Dictionary<string, int>();
                        map[f.Name] = v;
                        if (!_byId.ContainsKey(v)) _byId[v] = (kind, f.Name);
                    }
                }
            if (directory != null && System.IO.Directory.Exists(Path.Combine(directory, "values")))
                foreach (var file in System.IO.Directory.GetFiles(Path.Combine(directory, "values"), "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    XElement root;
                    try { root = XElement.Load(file, LoadOptions.PreserveWhitespace); }
                    catch (Exception ex) { Android.App.Device.Log("W/Resources: cannot read " + file + ": " + ex.Message); continue; }
                    foreach (var e in root.Elements())
                    {
                        var name = (string)e.Attribute("name");
                        if (name == null) continue;
                        var kind = e.Name.LocalName switch
                        {
                            "string-array" or "integer-array" or "array" => "array",
                            "item" => (string)e.Attribute("type") ?? "item",
                            var other => other
                        };
                        _values[kind + "/" + name] = e;
                    }
                }
        }

        static string KindOf(string nested) => nested switch
        {
            "Styleable" => null,
            "Dimension" => "dimen",
            "Boolean" => "bool",
            "Attribute" => "attr",
            "Animation" => "anim",
            _ => char.ToLowerInvariant(nested[0]) + nested.Substring(1)
        };

        // ---- names and ids -------------------------------------------------------------------
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (name == null) return 0;
            var m = Regex.Match(name, @"^@?(?:[\w.]+:)?(?:(\w+)/)?(.+)$");
            var kind = m.Groups[1].Success ? m.Groups[1].Value : defType;
            return kind != null && _byName.TryGetValue(kind, out var map) && map.TryGetValue(m.Groups[2].Value, out var id) ? id : 0;
        }
        public int IdOf(string kind, string name) => _byName.TryGetValue(kind, out var map) && map.TryGetValue(name, out var id) ? id : 0;
        public string GetResourceEntryName(int id) => _byId.TryGetValue(id, out var e) ? e.name : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        public string GetResourceTypeName(int id) => _byId.TryGetValue(id, out var e) ? e.kind : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        public bool TryName(int id, out string kind, out string name)
        {
            if (_byId.TryGetValue(id, out var e)) { kind = e.kind; name = e.name; return true; }
            kind = name = null; return false;
        }

        /// <summary>Resolves an id reference of a layout ("@+id/x", "@id/x"); an id the Resource class lacks gets a new number.</summary>
        public int ResolveId(string raw)
        {
            if (string.IsNullOrEmpty(raw)) return 0;
            var m = Regex.Match(raw, @"^@\+?(android:)?id/(.+)$");
            if (!m.Success) return int.TryParse(raw, out var n) ? n : 0;
            // Framework ids other than home get a number built from the name's hash instead of the
            // platform's fixed value.
            if (m.Groups[1].Success) return m.Groups[2].Value == "home" ? Android.Resource.Id.Home : 0x01020000 + (m.Groups[2].Value.GetHashCode() & 0xffff);
            var id = IdOf("id", m.Groups[2].Value);
            if (id != 0) return id;
            lock (_byId)
            {
                id = ++_nextDynamicId;
                if (!_byName.TryGetValue("id", out var map)) _byName["id"] = map = new Dictionary<string, int>();
                map[m.Groups[2].Value] = id; _byId[id] = ("id", m.Groups[2].Value);
            }
            return id;
        }

        // ---- files ------------------------------------------------------------------------------
        /// <summary>The root element of Resources/&lt;kind&gt;/&lt;name&gt;.xml, or null when there is no such file.</summary>
        public XElement ReadXml(string kind, string name)
        {
            var key = kind + "/" + name;
            lock (_xmlCache)
            {
                if (_xmlCache.TryGetValue(key, out var cached)) return cached;
                XElement root = null;
                if (Directory != null && System.IO.Directory.Exists(Directory))
                {
                    // Unlike Android, qualifiers are not matched to any configuration: the
                    // unqualified folder is tried first, then qualified ones such as layout-land,
                    // and the first that holds the file wins.
                    var dirs = System.IO.Directory.GetDirectories(Directory).Where(d => { var n = Path.GetFileName(d); return n == kind || n.StartsWith(kind + "-"); })
                        .OrderBy(d => Path.GetFileName(d) == kind ? 0 : 1);
                    foreach (var d in dirs)
                    {
                        var file = Path.Combine(d, name + ".xml");
                        if (File.Exists(file)) { root = XElement.Load(file); break; }
                    }
                }
                return _xmlCache[key] = root;
            }
        }
        public XElement ReadXml(int id) => TryName(id, out var kind, out var name) ? ReadXml(kind, name) : null;

        XElement Value(int id, string kind)
        {
            if (!TryName(id, out var k, out var name)) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            if (_values.TryGetValue((kind ?? k) + "/" + name, out var e) || _values.TryGetValue(k + "/" + name, out e)) return e;
            throw new NotFoundException("Resource " + k + "/" + name + " (#0x" + id.ToString("x") + ") has no value in Resources/values");
        }
        XElement ValueByRef(string kind, string name) => _values.TryGetValue(kind + "/" + name, out var e) ? e : null;

        // ---- strings -------------------------------------------------------------------------------
        public string GetString(int id) => ResolveText(Unescape(Value(id, "string")));
        public string GetString(int id, params object[] formatArgs) => FormatJava(GetString(id), formatArgs);
        public bool GetBoolean(int id) => ResolveBool(Value(id, "bool").Value.Trim(), false);

        static string Unescape(XElement e)
        {
            var s = e.Value;
            var sb = new StringBuilder(); bool quoted = false, space = false;
            s = s.Trim();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n switch { 'n' => '\n', 't' => '\t', _ => n }); space = false; continue;
                }
                if (c == '"') { quoted = !quoted; continue; }
                if (!quoted && char.IsWhiteSpace(c)) { if (!space) sb.Append(' '); space = true; continue; }
                space = false; sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>A text attribute or value: "@string/x" gives the string's value, anything else itself.</summary>
        public string ResolveText(string raw)
        {
            if (raw == null) return null;
            var m = Regex.Match(raw, @"^@(string|array|integer|dimen|color)/(.+)$");
            if (!m.Success) return raw;
            var e = ValueByRef(m.Groups[1].Value, m.Groups[2].Value);
            if (e == null) throw new NotFoundException("Resource " + raw + " has no value in Resources/values");
            return ResolveText(m.Groups[1].Value == "string" ? Unescape(e) : e.Value.Trim());
        }

        public bool ResolveBool(string raw, bool def)
        {
            if (raw == null) return def;
            if (raw.StartsWith("@bool/")) raw = ValueByRef("bool", raw.Substring(6))?.Value.Trim();
            return bool.TryParse(raw, out var b) ? b : def;
        }

        // ---- colours ------------------------------------------------------------------------------------
        public int GetColor(int id) => GetColor(id, null);
        /// <summary>
        /// The theme is ignored. Unlike Android, an item's alpha attribute in a colour selector
        /// file is not applied, and only one default colour is kept, never a colour per state.
        /// </summary>
        public int GetColor(int id, Theme theme)
        {
            if (TryName(id, out var kind, out var name) && ValueByRef("color", name) == null)
            {
                var file = ReadXml("color", name);
                if (file != null) return DefaultOf(file);
            }
            return ResolveColor(Value(id, "color").Value.Trim());
        }
        int DefaultOf(XElement selector)
        {
            var items = selector.Elements("item").ToList();
            var plain = items.LastOrDefault(i => !i.Attributes().Any(a => a.Name.LocalName.StartsWith("state_"))) ?? items.LastOrDefault();
            return plain == null ? 0 : ResolveColor(Attr(plain, "color"));
        }
        public ColorStateList GetColorStateList(int id)
        {
            if (TryName(id, out _, out var name) && ValueByRef("color", name) == null && ReadXml("color", name) is XElement file)
                return new ColorStateList(DefaultOf(file));
            return new ColorStateList(GetColor(id));
        }

        public int ResolveColor(string raw)
        {
            if (string.IsNullOrEmpty(raw)) return 0;
            raw = raw.Trim();
            if (raw.StartsWith("@color/"))
            {
                var name = raw.Substring(7);
                var e = ValueByRef("color", name);
                if (e != null) return ResolveColor(e.Value.Trim());
                var file = ReadXml("color", name);
                if (file != null) return DefaultOf(file);
                throw new NotFoundException("Resource " + raw + " has no value");
            }
            if (raw.StartsWith("@android:color/"))
                return raw.Substring(15) switch { "white" => unchecked((int)0xFFFFFFFF), "black" => unchecked((int)0xFF000000), "transparent" => 0, _ => unchecked((int)0xFF808080) };
            if (!raw.StartsWith("#")) throw new FormatException("Unknown color " + raw);
            var hex = raw.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint v = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6) v |= 0xFF000000;
            return unchecked((int)v);
        }
        internal static string Attr(XElement e, string local) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == local)?.Value;

        // ---- dimensions ---------------------------------------------------------------------------------
        public float GetDimension(int id) => ResolveDimension(Value(id, "dimen").Value.Trim());
        /// <summary>
        /// Android rounds a negative size away from zero and keeps its sign, so -3 stays -3. Here
        /// every negative size becomes 1.
        /// </summary>
        public int GetDimensionPixelSize(int id) { var f = GetDimension(id); return f == 0 ? 0 : Math.Max(1, (int)(f + 0.5f)); }
        public float ResolveDimension(string raw)
        {
            if (string.IsNullOrEmpty(raw)) return 0;
            if (raw.StartsWith("@dimen/")) return ResolveDimension(ValueByRef("dimen", raw.Substring(7))?.Value.Trim() ?? throw new NotFoundException(raw));
            var m = Regex.Match(raw, @"^(-?[\d.]+)\s*(dp|dip|sp|px|pt|in|mm)?$");
            if (!m.Success) return 0;
            var n = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            // Unlike Android, sp ignores the user's font scale, and pt, in and mm always use the
            // fixed 320 dpi.
            return m.Groups[2].Value switch { "px" => n, "pt" => n * 320 / 72f, "in" => n * 320, "mm" => n * 320 / 25.4f, _ => n * Density };
        }

        /// <summary>
        /// Fixed at 1080 by 1920 pixels, not the real screen's size.
        /// </summary>
        public DisplayMetrics DisplayMetrics => _metrics ??= new DisplayMetrics { Density = Density, ScaledDensity = Density, WidthPixels = 1080, HeightPixels = 1920, DensityDpi = 320 };
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(this, id, null);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>Formats a Java format string ("%1$s", "%d", "%.1f", "%%") with the given arguments.</summary>
        public static string FormatJava(string format, params object[] args)
        {
            if (format == null) return null;
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sSdfFxXbBcen%])", m =>
            {
                var conv = m.Groups[5].Value;
                if (conv == "%") return "%";
                if (conv == "n") return "\n";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object arg = args != null && index < args.Length ? args[index] : null;
                if (arg is Java.Lang.Object jo && jo.Value != null) arg = jo.Value;
                string s;
                switch (conv)
                {
                    case "d": s = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(',') ? "N0" : "D", CultureInfo.CurrentCulture); break;
                    case "f": case "F": s = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.CurrentCulture); break;
                    // .NET writes at least three exponent digits, so 1.5 becomes 1.500000e+000
                    // where Java gives 1.500000e+00.
                    case "e": s = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("e" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.CurrentCulture); break;
                    // The value is widened to long first, so -1 passed as an int prints
                    // ffffffffffffffff here, where Java prints ffffffff.
                    case "x": case "X": s = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(conv); break;
                    case "b": case "B": s = (arg is bool b ? b : arg != null).ToString().ToLowerInvariant(); break;
                    case "c": s = Convert.ToChar(arg).ToString(); break;
                    default: s = arg == null ? "null" : Convert.ToString(arg, CultureInfo.CurrentCulture); if (conv == "S") s = s.ToUpperInvariant(); break;
                }
                // Zero padding goes in front of the sign, so %05d of -5 gives 000-5 here, where
                // Java gives -0005.
                if (m.Groups[3].Success) { int w = int.Parse(m.Groups[3].Value); s = m.Groups[2].Value.Contains('-') ? s.PadRight(w) : s.PadLeft(w, m.Groups[2].Value.Contains('0') ? '0' : ' '); }
                return s;
            });
        }

        public class Theme : Java.Lang.Object { }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int defaultColor) { DefaultColor = defaultColor; }
        public int DefaultColor { get; }
    }

    /// <summary>
    /// Has no members here, unlike Android's AssetManager, so no asset can be opened through
    /// Resources.Assets.
    /// </summary>
    public class AssetManager : Java.Lang.Object { }

}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
