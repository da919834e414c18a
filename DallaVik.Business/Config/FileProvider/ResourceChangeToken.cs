/*
 * Change token that never signals a change: HasChanged and ActiveChangeCallbacks are always false,
 * and a registered callback is dropped, with an empty disposable returned.
 */
using System;
using System.Reactive.Disposables;

using Microsoft.Extensions.Primitives;

namespace DallaVik.Business.Config.FileProvider
{
    public class ResourceChangeToken : IChangeToken
    {
        public IDisposable RegisterChangeCallback(Action<object> callback, object state)
        {
            return Disposable.Empty;
        }

        public bool HasChanged
        {
            get
            {
                return false;
            }
        }

        public bool ActiveChangeCallbacks
        {
            get
            {
                return false;
            }
        }
    }
}
