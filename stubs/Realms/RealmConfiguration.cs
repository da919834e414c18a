// Stand-in for Realm's configuration: names the store's file under the app's data folder.
using System;
using System.IO;

namespace Realms
{
    public class RealmConfiguration
    {
        private static string _defaultDirectory;

        /// <summary>
        /// Folder that relative file names are placed in: the device's files folder when set, else the
        /// DALLAVIK_DATA environment variable, else the current folder.
        /// </summary>
        public static string DefaultDirectory
        {
            get
            {
                if (!string.IsNullOrEmpty(_defaultDirectory))
                    return _defaultDirectory;
                var fromEnvironment = Environment.GetEnvironmentVariable("DALLAVIK_DATA");
                return string.IsNullOrEmpty(fromEnvironment) ? Directory.GetCurrentDirectory() : fromEnvironment;
            }
            set { _defaultDirectory = value; }
        }

        public RealmConfiguration(string optionalPath = null)
        {
            DatabasePath = Path.GetFullPath(Path.Combine(DefaultDirectory, optionalPath ?? "default.realm"));
        }

        public string DatabasePath { get; }

        public ulong SchemaVersion { get; set; }

        public byte[] EncryptionKey { get; set; }

        public bool ShouldDeleteIfMigrationNeeded { get; set; }

        public Type[] ObjectClasses { get; set; }
    }
}
