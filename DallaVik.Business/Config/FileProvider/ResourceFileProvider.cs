/*
 * Serves embedded resources as files: any subpath becomes a ResourceFileInfo keyed by its file
 * name, listings return ResourceDirectoryContents and watches return ResourceChangeToken.
 */
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;

namespace DallaVik.Business.Config.FileProvider
{
    public class ResourceFileProvider : IFileProvider
    {
        public IFileInfo GetFileInfo(string subpath)
        {
            return new ResourceFileInfo(subpath);
        }

        public IDirectoryContents GetDirectoryContents(string subpath)
        {
            return new ResourceDirectoryContents();
        }

        public IChangeToken Watch(string filter)
        {
            return new ResourceChangeToken();
        }
    }
}
