// Android device stand-in: Android.Support.V4.View (ViewPager hosting its adapter's pages, PagerAdapter), Android.Support.V4.Widget (NestedScrollView) and Android.Support.Design.Widget (TabLayout following a ViewPager, FloatingActionButton, text input views).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;

        internal event Action Changed;

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException("Required method destroyItem was not overridden");
        /// <summary>
        /// Defaults to identity here, where Android's PagerAdapter declares this method abstract.
        /// </summary>
        public virtual bool IsViewFromObject(View view, Java.Lang.Object @object) => view == @object;
        public virtual ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    /// <summary>Keeps the pages within OffscreenPageLimit of the current one instantiated (on the UI thread's next
    /// turn after the adapter is set, as Android does on its first layout); only the current page's view shows.
    /// `page N` moves to page N.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter _adapter;
        int _current, _limit = 1;
        bool _pending;
        readonly Dictionary<int, Java.Lang.Object> _items = new Dictionary<int, Java.Lang.Object>();
        internal event Action<int> PageSelectedInternal;
        internal event Action AdapterChangedInternal;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.Changed -= DataChanged;
                    _adapter.StartUpdate(this);
                    foreach (var kv in _items.ToList()) _adapter.DestroyItem(this, kv.Key, kv.Value);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                }
                _adapter = value;
                _current = 0;
                if (_adapter != null) _adapter.Changed += DataChanged;
                AdapterChangedInternal?.Invoke();
                RequestPopulate();
            }
        }

        public int OffscreenPageLimit
        {
            get => _limit;
            set { _limit = System.Math.Max(1, value); RequestPopulate(); }
        }

        public int CurrentItem
        {
            get => _current;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// smoothScroll is ignored: the page changes at once, where Android animates the scroll.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count <= 0) return;
            item = System.Math.Clamp(item, 0, _adapter.Count - 1);
            if (item == _current && _items.ContainsKey(item)) return;
            bool changed = item != _current;
            _current = item;
            Populate();
            if (changed)
            {
                PageSelectedInternal?.Invoke(item);
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }

        void RequestPopulate()
        {
            if (_pending) return;
            _pending = true;
            Device.Post(() => { if (_pending) Populate(); });
        }

        void DataChanged()
        {
            if (_adapter == null) return;
            _adapter.StartUpdate(this);
            // Only PositionNone is acted on here: a page whose GetItemPosition returns a new
            // position stays under its old key, where Android moves it to that position.
            foreach (var kv in _items.ToList())
                if (_adapter.GetItemPosition(kv.Value) == PagerAdapter.PositionNone)
                {
                    _adapter.DestroyItem(this, kv.Key, kv.Value);
                    _items.Remove(kv.Key);
                }
            _adapter.FinishUpdate(this);
            AdapterChangedInternal?.Invoke();
            RequestPopulate();
        }

        void Populate()
        {
            _pending = false;
            if (_adapter == null) return;
            int count = _adapter.Count;
            if (count == 0) return;
            _current = System.Math.Clamp(_current, 0, count - 1);
            int first = System.Math.Max(0, _current - _limit), last = System.Math.Min(count - 1, _current + _limit);
            _adapter.StartUpdate(this);
            foreach (var kv in _items.Where(kv => kv.Key < first || kv.Key > last || kv.Key >= count).ToList())
            {
                _adapter.DestroyItem(this, kv.Key, kv.Value);
                _items.Remove(kv.Key);
            }
            for (int i = first; i <= last; i++)
                if (!_items.ContainsKey(i)) _items[i] = _adapter.InstantiateItem(this, i);
            _adapter.FinishUpdate(this);
            ShowCurrentPage();
        }

        /// <summary>Only the current page's view is visible; the others are kept but hidden.</summary>
        void ShowCurrentPage()
        {
            if (_adapter == null || !_items.TryGetValue(_current, out var item)) return;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.Visibility = _adapter.IsViewFromObject(child, item) ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            ShowCurrentPage();
        }

        public override IList<View> DeviceRows
        {
            get
            {
                if (_pending) Populate();
                ShowCurrentPage();
                return null;
            }
        }

        public override string DeviceText => _adapter == null ? null : "page " + _current + " of " + _adapter.Count;

        public override bool DeviceSelectPage(int page)
        {
            if (_adapter == null || page < 0 || page >= _adapter.Count) return false;
            if (_pending) Populate();
            CurrentItem = page;
            return true;
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    /// <summary>Tabs, shown as rows (the tab's custom view, or its title). Linked to a ViewPager by
    /// SetupWithViewPager: one tab per page, and a selected tab and the current page follow each other.
    /// `tap ID ROW` or `page N` selects a tab.</summary>
    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> _tabs = new List<Tab>();
        int _selected = -1;
        ViewPager _pager;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public int TabCount => _tabs.Count;
        public int SelectedTabPosition => _selected;
        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public void SetupWithViewPager(ViewPager viewPager, bool autoRefresh)
        {
            if (_pager != null) { _pager.PageSelectedInternal -= PageChanged; _pager.AdapterChangedInternal -= AdapterChanged; }
            _pager = viewPager;
            if (_pager == null) { _tabs.Clear(); _selected = -1; return; }
            _pager.PageSelectedInternal += PageChanged;
            // Without autoRefresh, a new adapter on the pager leaves the tabs as they were, where
            // Android's TabLayout repopulates its tabs on an adapter change either way and uses
            // autoRefresh only for data changes.
            if (autoRefresh) _pager.AdapterChangedInternal += AdapterChanged;
            PopulateFromPager();
        }

        void AdapterChanged() => PopulateFromPager();

        void PopulateFromPager()
        {
            _tabs.Clear();
            _selected = -1;
            var adapter = _pager.Adapter;
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++)
                _tabs.Add(new Tab(this, i) { Text = adapter.GetPageTitleFormatted(i)?.ToString() });
            if (_tabs.Count > 0) Select(System.Math.Min(_pager.CurrentItem, _tabs.Count - 1));
        }

        void PageChanged(int position) { if (position != _selected) Select(position); }

        internal void Select(int position)
        {
            // Selecting the tab that is already selected does nothing here, where Android reports
            // it as a reselection.
            if (position < 0 || position >= _tabs.Count || position == _selected) return;
            _selected = position;
            if (_pager != null && _pager.CurrentItem != position) _pager.CurrentItem = position;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(_tabs[position]));
        }

        public override string DeviceText => _selected >= 0 ? "tab " + _selected + (_tabs[_selected].Text != null ? " " + _tabs[_selected].Text : "") : null;
        public override bool DeviceDumpChildren => false;
        public override IList<View> DeviceRows => _tabs.Select(t => t.DeviceView).ToList();

        public override void DeviceTapRow(int row)
        {
            if (row < 0 || row >= _tabs.Count) throw new ArgumentOutOfRangeException(nameof(row), "tab " + row + " of " + _tabs.Count);
            Select(row);
        }

        public override bool DeviceSelectPage(int page)
        {
            if (page < 0 || page >= _tabs.Count) return false;
            Select(page);
            return true;
        }

        public sealed class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;
            TextView _titleView;

            internal Tab(TabLayout parent, int position) { _parent = parent; Position = position; }

            public int Position { get; }
            public string Text { get; set; }
            public View CustomView { get; private set; }

            public Tab SetCustomView(View view) { CustomView = view; return this; }
            public void Select() => _parent.Select(Position);

            internal View DeviceView
            {
                get
                {
                    if (CustomView != null) return CustomView;
                    _titleView ??= new TextView(_parent.Context);
                    _titleView.Text = Text ?? "";
                    return _titleView;
                }
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ColorStateList BackgroundTintList { get; set; }
        public ColorStateList ImageTintList { get; set; }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
