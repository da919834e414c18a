/*
 * Describes one file embedded as a manifest resource in this class's assembly, so configuration
 * code can read it through the IFileInfo abstraction.
 */
using System;
using System.IO;
using Microsoft.Extensions.FileProviders;
using System.Linq;
using System.Reflection;

namespace DallaVik.Business.Config.FileProvider
{
    public class ResourceFileInfo : IFileInfo
    {
        public ResourceFileInfo(string path)
        {
            // Only the file name part of the path is kept; "config/app.json" looks up the resource
            // named exactly "app.json".
            Name = System.IO.Path.GetFileName(path);
        }

        public Stream CreateReadStream() 
        {
            return typeof(ResourceFileInfo).GetTypeInfo().Assembly.GetManifestResourceStream(Name);
        }

        public bool Exists
        {
            get
            {
                return typeof(ResourceFileInfo).GetTypeInfo().Assembly.GetManifestResourceNames().Contains(Name);
            }
        }

        public long Length
        {
            get
            {
                // Opens and disposes a fresh resource stream on every read of Length.
                using (var stream = CreateReadStream())
                {
                    return stream.Length;
                }
            }
        }

        public string PhysicalPath => null;
        public string Name { get; }

        public DateTimeOffset LastModified
        {
            get
            {
                // No stored timestamp exists, so each read returns the current time.
                return DateTimeOffset.Now;
            }
        }

        public bool IsDirectory { get { return false; } }
    }
}
