// Android device stand-in: support library, app part — V4 Fragment/FragmentActivity/FragmentManager/transactions/
// FragmentPagerAdapter, NotificationCompat, V4 ContextCompat/LocalBroadcastManager/FileProvider, V7 AppCompatActivity,
// ActionBar and AlertDialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;
    public class Fragment : Java.Lang.Object
    {
        internal FragmentState State;
        internal int ContainerId;
        internal bool Detached;
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public bool IsAdded => Activity != null && State > FragmentState.Destroyed;
        public bool IsVisible => IsAdded && View != null && View.IsShown;
        public FragmentManager FragmentManager { get; internal set; }
        public LayoutInflater LayoutInflater => (Activity ?? throw NotAttached()).LayoutInflater;
        public Resources Resources => (Activity ?? throw NotAttached()).Resources;
        Exception NotAttached() => new Java.Lang.IllegalStateException("Fragment " + GetType().Name + " not attached to a context.");
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public void StartActivity(Intent intent) => (Activity ?? throw NotAttached()).StartActivity(intent);
        public void RequestPermissions(string[] permissions, int requestCode) => Android.App.Permissions.Request(permissions, requestCode, (p, g) => OnRequestPermissionsResult(requestCode, p, g));

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroy() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>Moves the fragment through its lifecycle to the given state, as the fragment manager does.</summary>
        internal void MoveTo(FragmentState target, FragmentActivity activity, FragmentManager fm)
        {
            // Each callback is guarded: an exception in one is printed and the fragment still moves on.
            static void Step(Action a) { try { a(); } catch (Exception ex) { Device.LogException(ex); } }
            if (State == FragmentState.Destroyed && target > FragmentState.Destroyed)
            {
                Activity = activity; FragmentManager = fm;
                State = FragmentState.Created;
                Step(() => OnAttach(activity));
                Step(() => OnCreate(null));
                var container = ContainerId != 0 ? activity.FindViewById(ContainerId) as ViewGroup : null;
                if (ContainerId != 0 && container == null)
                    Device.LogException(new Java.Lang.IllegalArgumentException("No view found for id 0x" + ContainerId.ToString("x") + " (" + Device.NameOf(ContainerId) + ") for fragment " + GetType().Name));
                Step(() => View = OnCreateView(activity.LayoutInflater, container, null));
                if (View != null && container != null && View.Parent == null) container.AddView(View);
            }
            if (State == FragmentState.Created && target >= FragmentState.Started) { State = FragmentState.Started; Step(OnStart); }
            if (State == FragmentState.Started && target >= FragmentState.Resumed) { State = FragmentState.Resumed; Step(OnResume); }
            if (State == FragmentState.Resumed && target < FragmentState.Resumed) { State = FragmentState.Started; Step(OnPause); }
            if (State == FragmentState.Started && target < FragmentState.Started) { State = FragmentState.Created; Step(OnStop); }
            if (State == FragmentState.Created && target == FragmentState.Destroyed)
            {
                (View?.Parent as ViewGroup)?.RemoveView(View);
                View = null;
                Step(OnDestroy);
                State = FragmentState.Destroyed; Activity = null;
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly List<Fragment> Added = new List<Fragment>();
        internal FragmentManager(FragmentActivity activity) { Activity = activity; }
        internal FragmentActivity Activity { get; }
        internal FragmentState Target => Activity == null ? FragmentState.Destroyed : Activity.Resumed ? FragmentState.Resumed : Activity.Started ? FragmentState.Started : Activity.IsDestroyed ? FragmentState.Destroyed : FragmentState.Created;

        readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        internal void Enqueue(FragmentTransaction t)
        {
            lock (_pending) _pending.Add(t);
            Device.Post(() => ExecutePending());
        }
        /// <summary>Runs the committed transactions not run yet (Android does this in FragmentActivity.onStart too).</summary>
        internal void ExecutePending()
        {
            List<FragmentTransaction> run;
            lock (_pending) { run = _pending.ToList(); _pending.Clear(); }
            foreach (var t in run) t.Run();
        }
        public IList<Fragment> Fragments => Added.ToList();
        public Fragment FindFragmentByTag(string tag) => Added.LastOrDefault(f => f.Tag == tag);

        internal void Dispatch(FragmentState state) { foreach (var f in Added.ToList()) if (!f.Detached) f.MoveTo(state, Activity, this); }
        internal void AddFragment(Fragment f) { if (!Added.Contains(f)) Added.Add(f); f.MoveTo(Target, Activity, this); }
        internal void RemoveFragment(Fragment f) { f.MoveTo(FragmentState.Destroyed, Activity, this); Added.Remove(f); }
    }

    /// <summary>A transaction's operations run together: at Commit on the UI thread's next turn, at CommitNow at once.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _fm;
        readonly List<Action> _ops = new List<Action>();
        bool _committed;
        internal FragmentTransaction(FragmentManager fm) { _fm = fm; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _ops.Add(() => { fragment.ContainerId = containerViewId; fragment.Tag = tag; _fm.AddFragment(fragment); });
            return this;
        }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _ops.Add(() =>
            {
                foreach (var f in _fm.Added.Where(f => f.ContainerId == containerViewId && f != fragment).ToList()) _fm.RemoveFragment(f);
                fragment.ContainerId = containerViewId; _fm.AddFragment(fragment);
            });
            return this;
        }
        public FragmentTransaction Detach(Fragment fragment)
        {
            _ops.Add(() => { fragment.MoveTo(FragmentState.Created, fragment.Activity, _fm); fragment.Detached = true; if (fragment.View != null) fragment.View.Visibility = ViewStates.Gone; });
            return this;
        }
        public FragmentTransaction Attach(Fragment fragment)
        {
            _ops.Add(() => { fragment.Detached = false; if (fragment.View != null) fragment.View.Visibility = ViewStates.Visible; fragment.MoveTo(_fm.Target, _fm.Activity, _fm); });
            return this;
        }

        public int Commit() { Check(); _fm.Enqueue(this); return 0; }
        public void CommitNowAllowingStateLoss() { Check(); Run(); }
        void Check() { if (_committed) throw new Java.Lang.IllegalStateException("commit already called"); _committed = true; }
        internal void Run() { foreach (var op in _ops) op(); }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager _support;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentManager SupportFragmentManager => _support ??= new FragmentManager(this);
        internal override void DispatchFragments(FragmentState state) => _support?.Dispatch(state);
        internal override void ExecutePendingFragments() => _support?.ExecutePending();
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    /// <summary>Pages that are fragments: each page's fragment is added into the pager with the fragment manager.</summary>
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager _fm;
        FragmentTransaction _cur;
        protected FragmentPagerAdapter(FragmentManager fm) { _fm = fm; }
        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract Fragment GetItem(int position);
        public virtual long GetItemId(int position) => position;

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == 0) throw new Java.Lang.IllegalStateException("ViewPager with adapter " + this + " requires a view id");
        }
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            _cur ??= _fm.BeginTransaction();
            var name = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = _fm.FindFragmentByTag(name);
            if (fragment != null) _cur.Attach(fragment);
            else { fragment = GetItem(position); _cur.Add(container.Id, fragment, name); }
            return fragment;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            _cur ??= _fm.BeginTransaction();
            _cur.Detach((Fragment)@object);
        }
        public override void FinishUpdate(ViewGroup container)
        {
            if (_cur != null) { var t = _cur; _cur = null; t.CommitNowAllowingStateLoss(); }
        }
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }

    public class NotificationCompat
    {
        public abstract class Style : Java.Lang.Object { internal abstract void Apply(Notification n); }
        public class BigTextStyle : Style
        {
            string _text;
            public BigTextStyle() { }
            public BigTextStyle BigText(string cs) { _text = cs; return this; }
            internal override void Apply(Notification n) => n.BigText = _text;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification _n = new Notification();
            Style _style;
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { _n.ChannelId = channelId; }
            public Builder SetContentTitle(string title) { _n.Title = title; return this; }
            public Builder SetContentText(string text) { _n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { _n.SmallIcon = icon; return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) => this;
            public Builder SetAutoCancel(bool autoCancel) { _n.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
            public Builder SetDefaults(int defaults) { _n.Defaults = defaults; return this; }
            public Builder SetPriority(int pri) { _n.Priority = pri; return this; }
            public Builder SetStyle(Style style) { _style = style; return this; }
            public Notification Build() { _style?.Apply(_n); return _n; }
        }
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        readonly Context _context;
        NotificationManagerCompat(Context context) { _context = context; }
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(context);
        public void Notify(int id, Notification notification) => ((NotificationManager)_context.GetSystemService(Context.NotificationService)).Notify(id, notification);
    }

}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(context.Resources, id, null);
        public static Permission CheckSelfPermission(Context context, string permission) => Android.App.Permissions.Check(permission);
    }

    public sealed class LocalBroadcastManager : Java.Lang.Object
    {
        static readonly LocalBroadcastManager _instance = new LocalBroadcastManager();
        LocalBroadcastManager() { }
        public static LocalBroadcastManager GetInstance(Context context) => _instance;
        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => BroadcastRegistry.Register(BroadcastRegistry.Local, receiver, filter);
        public void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastRegistry.Unregister(BroadcastRegistry.Local, receiver);
        public bool SendBroadcast(Intent intent) => BroadcastRegistry.Send(Device.App, intent, BroadcastRegistry.Local);
    }

    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetRelativePath(Device.DataDir, file.AbsolutePath).Replace('\\', '/'));
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar _actionBar;
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ActionBar SupportActionBar => _actionBar;
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => _actionBar = toolbar == null ? null : new ActionBar(this, toolbar);
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(Android.App.Activity activity, Android.Support.V7.Widget.Toolbar toolbar) { Activity = activity; Toolbar = toolbar; }
        internal Android.App.Activity Activity { get; }
        public Android.Support.V7.Widget.Toolbar Toolbar { get; }
        public bool HomeAsUp { get; private set; }
        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
        public virtual void SetDisplayShowHomeEnabled(bool showHome) { }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        public AlertDialog(Context context) : base(context) { }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _d;
            public Builder(Context context) { _d = new AlertDialog(context); }
            public Builder SetTitle(string title) { _d.SetTitle(title); return this; }
            public Builder SetMessage(string message) { _d.SetMessage(message); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.SetButton(DialogButtonType.Positive, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.SetButton(DialogButtonType.Negative, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.SetButton(DialogButtonType.Neutral, text, handler); return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { _d.SetOnCancelListener(listener); return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { _d.SetOnDismissListener(listener); return this; }
            public AlertDialog Create() => _d;
        }
    }
}
