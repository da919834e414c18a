// Android device stand-in: Glide (records the URL an ImageView loads), Flexbox, Firebase Analytics, Fabric/Crashlytics (print what they would send) and Android.Animation.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Bumptech.Glide
{
    using Com.Bumptech.Glide.Request;

    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Activity activity) => new RequestManager(activity);
        public static RequestManager With(Context context) => new RequestManager(context);
    }

    public class RequestManager : Java.Lang.Object
    {
        internal RequestManager(Context context) { Context = context; }
        internal Context Context { get; }
        public RequestBuilder Load(string url) => new RequestBuilder(url);
    }

    public class RequestBuilder : Java.Lang.Object
    {
        readonly string _url;
        RequestOptions _options;

        internal RequestBuilder(string url) { _url = url; }

        public RequestBuilder Apply(RequestOptions requestOptions) { _options = requestOptions; return this; }

        // The image itself is not fetched headless; the view keeps what it was asked to show.
        public Java.Lang.Object Into(ImageView view)
        {
            if (string.IsNullOrEmpty(_url))
            {
                view.SetImageDrawable(null);
                return null;
            }
            var drawable = new Android.Graphics.Drawables.BitmapDrawable { DeviceSource = _url };
            view.SetImageDrawable(drawable);
            Device.Log("[glide] " + _url + (_options?.IsCenterCrop == true ? " (centerCrop)" : ""));
            return drawable;
        }
    }
}

namespace Com.Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        public bool IsCenterCrop { get; private set; }
        public RequestOptions CenterCrop() { IsCenterCrop = true; return this; }
    }
}

namespace Com.Google.Android.Flexbox
{
    public class FlexboxLayout : ViewGroup
    {
        public FlexboxLayout(Context context) : base(context) { }
        public FlexboxLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static FirebaseAnalytics _instance;

        public static FirebaseAnalytics GetInstance(Context context) => _instance ?? (_instance = new FirebaseAnalytics());

        public void LogEvent(string name, Bundle parameters)
        {
            var values = parameters == null ? "" : string.Join(", ", parameters.KeySet().Select(k => k + "=" + parameters.Get(k)));
            Device.Log("[analytics] " + name + " {" + values + "}");
        }
    }
}

namespace Fabric
{
    public abstract class Kit : Java.Lang.Object { }

    public class Fabric : Java.Lang.Object
    {
        static Fabric _singleton;

        public static bool IsInitialized => _singleton != null;

        /// <summary>
        /// The kits are ignored: the first call only records that Fabric is initialised, and later
        /// calls return that same instance.
        /// </summary>
        public static Fabric With(Context context, params Kit[] kits)
        {
            if (_singleton == null)
                _singleton = new Fabric();
            return _singleton;
        }
    }
}

namespace Crashlytics
{
    public class Crashlytics : Fabric.Kit
    {
        public static void HandleManagedExceptions(bool callJavaDefaultUncaughtExceptionHandler) { }

        // What would be sent to the crash service is printed instead.
        public static void LogException(Java.Lang.Throwable throwable)
        {
            Device.Log("[crashlytics] " + (Fabric.Fabric.IsInitialized ? "" : "(not initialised) ") + throwable?.Message);
        }
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object { }
}
