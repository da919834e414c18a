// Stand-in for ModernHttpClient: the native handler hands on to .NET's HttpClientHandler and its cookie container.
using System.Net;
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeCookieHandler
    {
        internal CookieContainer Container { get; } = new CookieContainer();
    }

    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification, NativeCookieHandler cookieHandler = null)
        {
            if (cookieHandler != null)
                CookieContainer = cookieHandler.Container;
        }
    }
}
