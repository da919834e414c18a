// Android device stand-in: Android.Widget adapters and adapter views (BaseAdapter, ArrayAdapter<T>, AdapterView, Spinner with its selection events, ListView).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;

        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool IsEnabled(int position) => true;
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    /// <summary>Shows each item's ToString() in a TextView: the layout's root, or the view with textViewResourceId in it.</summary>
    public class ArrayAdapter<T> : BaseAdapter
    {
        /// <summary>
        /// The id passed is the position, where Android passes the adapter's GetItemId, which
        /// equals the position only for adapters such as ArrayAdapter.
        /// </summary>
        readonly Context _context;
        readonly int _resource, _textViewId;
        readonly List<T> _objects = new List<T>();

        public ArrayAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<T>()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, 0, (IList<T>)objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : this(context, textViewResourceId, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : this(context, resource, textViewResourceId, (IList<T>)objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
        {
            _context = context;
            _resource = resource;
            _textViewId = textViewResourceId;
            if (objects != null) _objects.AddRange(objects);
        }

        public Context Context => _context;
        public override int Count => _objects.Count;
        public T GetItem(int position) => _objects[position];

        public override View GetView(int position, View convertView, ViewGroup parent) => CreateViewFromResource(position, convertView, parent);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => CreateViewFromResource(position, convertView, parent);

        View CreateViewFromResource(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(_context).Inflate(_resource, parent, false);
            var text = _textViewId == 0 ? view as TextView : view.FindViewById<TextView>(_textViewId);
            if (text == null) throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            // A null item shows as empty text here, where Android's ArrayAdapter throws on calling
            // toString() on it.
            text.Text = _objects[position]?.ToString() ?? "";
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public abstract View SelectedView { get; }
        public virtual int SelectedItemPosition { get; protected set; } = -1;

        protected void OnItemSelected(View view, int position) =>
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, position));

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    /// <summary>Shows the selected item; `tap ID` opens the drop-down (its items listed as rows) and `tap ID ROW` picks one.
    /// A changed selection is reported by ItemSelected on the next UI-thread turn, as Android does after layout.</summary>
    public class Spinner : AdapterView
    {
        ISpinnerAdapter _adapter;
        View _selectedView;
        int _reported = -1;
        bool _pending;

        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ISpinnerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter old) old.Changed -= DataChanged;
                _adapter = value;
                if (_adapter is BaseAdapter b) b.Changed += DataChanged;
                _reported = -1;
                _selectedView = null;
                SelectedItemPosition = _adapter != null && _adapter.Count > 0 ? 0 : -1;
                ScheduleReport();
            }
        }

        void DataChanged()
        {
            if (_adapter == null) return;
            if (SelectedItemPosition >= _adapter.Count) SelectedItemPosition = _adapter.Count - 1;
            if (SelectedItemPosition < 0 && _adapter.Count > 0) SelectedItemPosition = 0;
            _selectedView = null;
            ScheduleReport();
        }

        public override View SelectedView
        {
            get
            {
                if (_adapter == null || SelectedItemPosition < 0 || SelectedItemPosition >= _adapter.Count) return null;
                return _selectedView ??= _adapter.GetView(SelectedItemPosition, null, this);
            }
        }

        public void SetSelection(int position)
        {
            if (_adapter == null || position < 0 || position >= _adapter.Count) return;
            if (position != SelectedItemPosition) _selectedView = _adapter.GetView(position, _selectedView, this);
            SelectedItemPosition = position;
            ScheduleReport();
        }

        void ScheduleReport()
        {
            if (_pending) return;
            _pending = true;
            Device.Post(Report);
        }

        void Report()
        {
            _pending = false;
            if (SelectedItemPosition == _reported) return;
            _reported = SelectedItemPosition;
            if (SelectedItemPosition >= 0) OnItemSelected(SelectedView, SelectedItemPosition);
        }

        bool _open;

        /// <summary>A tap opens the drop-down list: its items are then shown as rows until one is picked.</summary>
        public override bool PerformClick()
        {
            if (!Enabled) return false;
            base.PerformClick();
            _open = _adapter != null;
            return true;
        }

        public override string DeviceText => SelectedView?.DeviceText;
        public override bool DeviceDumpChildren => false;

        public override IList<View> DeviceRows
        {
            get
            {
                if (!_open || _adapter == null) return null;
                var rows = new List<View>();
                for (int i = 0; i < _adapter.Count; i++) rows.Add(_adapter.GetDropDownView(i, null, this));
                return rows;
            }
        }

        /// <summary>`tap ID ROW`: opens the drop-down and picks that item (a disabled item cannot be picked).</summary>
        public override void DeviceTapRow(int row)
        {
            if (!Enabled) throw new InvalidOperationException("the spinner is disabled");
            if (_adapter == null || row < 0 || row >= _adapter.Count) throw new ArgumentOutOfRangeException(nameof(row), "row " + row + " of " + (_adapter?.Count ?? 0));
            if (_adapter is IListAdapter l && !l.IsEnabled(row)) { Device.Log("note: item " + row + " of the spinner is disabled"); return; }
            _open = false;
            SetSelection(row);
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IListAdapter Adapter { get; set; }
        public int DividerHeight { get; set; }
        public override View SelectedView => null;
        public override bool DeviceDumpChildren => false;

        public override IList<View> DeviceRows
        {
            get
            {
                // A new view is built for every item on each read, where Android builds only the
                // visible rows and reuses them.
                var rows = new List<View>();
                if (Adapter != null) for (int i = 0; i < Adapter.Count; i++) rows.Add(Adapter.GetView(i, null, this));
                return rows;
            }
        }
    }
}
