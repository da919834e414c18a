// Android device stand-in: Java.Util (Locale) and Java.IO (File) over .NET's culture and file system.
using System.Globalization;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        /// <summary>
        /// Kept as given, unlike Java, which lowercases the language and uppercases the country.
        /// </summary>
        public Locale(string language, string country) { Language = language; Country = country; }

        public string Language { get; }
        public string Country { get; }

        // The device's locale: the process culture (e.g. en-GB); en_US, Android's own default, when none is set.
        public static Locale Default
        {
            get
            {
                var name = CultureInfo.CurrentCulture.Name;
                if (name.Length == 0)
                    return new Locale("en", "US");
                var dash = name.IndexOf('-');
                return new Locale(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, dash < 0 ? "" : name.Substring(dash + 1).ToUpperInvariant());
            }
        }

        public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        /// <summary>
        /// A null parent throws here, unlike Java, which then uses the child alone.
        /// </summary>
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child)) { }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);

        public override string ToString() => Path;
        public override bool Equals(object obj) => obj is File f && f.Path == Path;
        public override int GetHashCode() => Path.GetHashCode();
    }
}
