/*
 * Directory listing that yields no files; Exists has neither setter nor initializer, so it always
 * reads false.
 */
using System.Collections;
using System.Collections.Generic;

using Microsoft.Extensions.FileProviders;

namespace DallaVik.Business.Config.FileProvider
{
    public class ResourceDirectoryContents : IDirectoryContents
    {
        public IEnumerator<IFileInfo> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Exists { get; }
    }
}
