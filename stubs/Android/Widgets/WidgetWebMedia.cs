// Android device stand-in: Android.Webkit (a WebView that keeps what was loaded and routes followed links through its WebViewClient) and Android.Media (a MediaPlayer that plays a local file by the device clock).
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebSettings : Java.Lang.Object
    {
        /// <summary>
        /// Setting this has no effect in this stub, which runs no script; on Android it turns on
        /// JavaScript for the loaded page.
        /// </summary>
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    /// <summary>Keeps the page it was given (a URL, or HTML with a base URL) and shows its text with link targets.
    /// Pages "finish loading" on the UI thread's next turn (OnPageFinished); `javascript:` URLs are recorded, not
    /// run (there is no script engine). `link URL` follows a link through the WebViewClient.</summary>
    public class WebView : ViewGroup
    {
        WebViewClient _client;
        string _html, _baseUrl;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void LoadUrl(string url)
        {
            if (url == null) return;
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                // Android runs a javascript: URL against the current page; this stub returns
                // without running it and leaves Url and the page as they were.
                return;
            }
            // No page is fetched: only Url is kept and DeviceText shows it, where Android
            // downloads and renders the page.
            _html = null;
            _baseUrl = null;
            Url = url;
            Finished(url);
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // mimeType, encoding and historyUrl are ignored and data is always read as HTML, while
            // Android renders it by the given MIME type.
            _html = data ?? "";
            _baseUrl = baseUrl;
            Url = baseUrl ?? "about:blank";
            Finished(Url);
        }

        void Finished(string url) => Device.Post(() => _client?.OnPageFinished(this, url));

        public override bool DeviceDumpChildren => false;

        public override string DeviceText
        {
            get
            {
                if (_html == null) return Url;
                var page = Html.FromHtml(Regex.Replace(_html, @"<(script|style|head)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase));
                return ((SpannedString)page).WithLinks();
            }
        }

        /// <summary>`link URL`: a tap on a link of the loaded page. The client may take it; else the view loads it.</summary>
        public override bool DeviceFollowLink(string url)
        {
            if (Url == null) return false;
            if (_baseUrl != null && System.Uri.TryCreate(_baseUrl, UriKind.Absolute, out var b) && !url.Contains(":") && System.Uri.TryCreate(b, url, out var abs))
                url = abs.ToString();
            var request = new Request(Android.Net.Uri.Parse(url));
            if (_client == null || !_client.ShouldOverrideUrlLoading(this, request)) LoadUrl(url);
            return true;
        }

        sealed class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(Android.Net.Uri url) { Url = url; }
            public Android.Net.Uri Url { get; }
        }
    }
}

namespace Android.Media
{
    /// <summary>Plays a local file by the device clock: CurrentPosition advances in real time while started and
    /// Completion is raised when it reaches Duration, which is read from the file (WAV header, or the MP3
    /// frame header's bit rate). Prepared and Completion arrive on the UI thread.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        enum State { Idle, Initialized, Preparing, Prepared, Started, Paused, Stopped, Completed, Error, End }

        State _state;
        string _path;
        int _duration = -1, _pos;
        long _since;
        readonly Action _tick;

        public MediaPlayer() { _tick = Tick; }

        public event EventHandler Prepared;
        public event EventHandler Completion;

        public int Duration => _duration < 0 ? 0 : _duration;
        public int CurrentPosition => _state == State.Started ? (int)Math.Min(_duration, _pos + (Device.Now - _since)) : _pos;

        public void SetDataSource(string path)
        {
            if (_state != State.Idle) throw new Java.Lang.IllegalStateException("setDataSource called in state " + _state);
            _path = path;
            _state = State.Initialized;
        }

        public void PrepareAsync()
        {
            if (_state != State.Initialized && _state != State.Stopped) throw new Java.Lang.IllegalStateException("prepareAsync called in state " + _state);
            _state = State.Preparing;
            Device.Post(() =>
            {
                if (_state != State.Preparing) return;
                try { _duration = ReadDuration(_path); }
                catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException)
                {
                    // No error event is raised here; Android would call the player's error
                    // listener.
                    _state = State.Error;
                    Device.Log("E/MediaPlayer: error (1, -2147483648): " + ex.Message);
                    return;
                }
                _pos = 0;
                _state = State.Prepared;
                Prepared?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Start()
        {
            if (_state == State.Started) return;
            if (!Valid("start", State.Prepared, State.Paused, State.Completed)) return;
            if (_state == State.Completed) _pos = 0;
            _since = Device.Now;
            _state = State.Started;
            Device.Log("media: playing " + System.IO.Path.GetFileName(_path) + " from " + Clock(_pos) + " of " + Clock(_duration));
            Schedule();
        }

        public void Pause()
        {
            if (_state == State.Paused) return;
            if (!Valid("pause", State.Started)) return;
            _pos = CurrentPosition;
            _state = State.Paused;
            Device.RemoveCallbacks(_tick);
            Device.Log("media: paused at " + Clock(_pos));
        }

        public void SeekTo(int msec)
        {
            if (!Valid("seekTo", State.Prepared, State.Started, State.Paused, State.Completed)) return;
            // The seek takes effect at once and no seek-complete event follows, unlike Android,
            // where seeking is asynchronous and ends with that callback.
            _pos = Math.Clamp(msec, 0, _duration);
            if (_state == State.Completed) _state = State.Paused;
            if (_state == State.Started) { _since = Device.Now; Schedule(); }
        }

        public void Stop()
        {
            if (!Valid("stop", State.Prepared, State.Started, State.Paused, State.Completed, State.Stopped)) return;
            _pos = CurrentPosition;
            _state = State.Stopped;
            Device.RemoveCallbacks(_tick);
        }

        public void Release()
        {
            Device.RemoveCallbacks(_tick);
            _state = State.End;
            Prepared = null;
            Completion = null;
        }

        bool Valid(string call, params State[] states)
        {
            // A call in a wrong state only logs and returns, leaving the state as it was; Android
            // moves the player to its Error state and reports through the error listener.
            if (Array.IndexOf(states, _state) >= 0) return true;
            Device.Log("E/MediaPlayer: " + call + " called in state " + _state);
            return false;
        }

        void Schedule()
        {
            Device.RemoveCallbacks(_tick);
            Device.PostDelayed(_tick, Math.Max(0, _duration - CurrentPosition));
        }

        void Tick()
        {
            if (_state != State.Started) return;
            if (CurrentPosition < _duration) { Schedule(); return; }
            _pos = _duration;
            _state = State.Completed;
            Device.Log("media: completed " + System.IO.Path.GetFileName(_path));
            Completion?.Invoke(this, EventArgs.Empty);
        }

        static string Clock(int ms) => TimeSpan.FromMilliseconds(Math.Max(0, ms)).ToString(@"m\:ss");

        /// <summary>Milliseconds of audio in the file: a RIFF/WAVE file by its data size and byte rate, an MP3 by
        /// its first frame's bit rate over the audio bytes.</summary>
        internal static int ReadDuration(string path)
        {
            var bytes = File.ReadAllBytes(path);
            if (bytes.Length >= 12 && Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF" && Encoding.ASCII.GetString(bytes, 8, 4) == "WAVE")
            {
                int byteRate = 0; long dataSize = -1;
                for (int p = 12; p + 8 <= bytes.Length;)
                {
                    var id = Encoding.ASCII.GetString(bytes, p, 4);
                    long size = BitConverter.ToUInt32(bytes, p + 4);
                    if (id == "fmt " && p + 20 <= bytes.Length) byteRate = BitConverter.ToInt32(bytes, p + 16);
                    if (id == "data") { dataSize = Math.Min(size, bytes.Length - p - 8); break; }
                    p += 8 + (int)size + (int)(size & 1);
                }
                if (byteRate <= 0 || dataSize < 0) throw new InvalidDataException("malformed WAV file " + path);
                return (int)(dataSize * 1000 / byteRate);
            }
            int start = 0;
            if (bytes.Length >= 10 && Encoding.ASCII.GetString(bytes, 0, 3) == "ID3")
                start = 10 + ((bytes[6] & 0x7f) << 21 | (bytes[7] & 0x7f) << 14 | (bytes[8] & 0x7f) << 7 | (bytes[9] & 0x7f));
            for (int p = start; p + 4 <= bytes.Length; p++)
            {
                if (bytes[p] != 0xff || (bytes[p + 1] & 0xe0) != 0xe0) continue;
                int version = (bytes[p + 1] >> 3) & 3, layer = (bytes[p + 1] >> 1) & 3, rateIndex = bytes[p + 2] >> 4;
                if (version == 1 || layer == 0 || rateIndex == 0 || rateIndex == 15) continue;
                int[] v1l3 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
                int[] v2l3 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
                int[] v1l2 = { 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384 };
                int[] v1l1 = { 0, 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448 };
                int kbps = version == 3 ? (layer == 1 ? v1l3 : layer == 2 ? v1l2 : v1l1)[rateIndex] : v2l3[rateIndex];
                return (int)((long)(bytes.Length - p) * 8 / kbps);
            }
            throw new InvalidDataException("unsupported audio format " + path);
        }
    }
}
