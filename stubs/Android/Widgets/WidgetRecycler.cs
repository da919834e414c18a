// Android device stand-in: Android.Support.V7.Widget (RecyclerView binding a view holder for every row, layout managers, item animators, CardView, Toolbar, AppCompat views), .Helper (ItemTouchHelper swipes) and .Util (DiffUtil).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Support.V7.Widget
{
    /// <summary>Binds a view holder for every position of its adapter (no recycling off screen), so that every
    /// row can be read and tapped. Binding runs on the UI thread's next turn after the adapter, the layout
    /// manager or the data change, as Android's layout pass does; the screen dump forces a pending pass.</summary>
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        LayoutManager _layout;
        ItemAnimator _animator = new DefaultItemAnimator();
        List<ViewHolder> _holders = new List<ViewHolder>();
        bool _pending;
        internal ItemTouchHelper TouchHelper;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// defStyle is ignored, where Android applies that default style attribute.
        /// </summary>
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool NestedScrollingEnabled { get; set; } = true;

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            _adapter = adapter;
            _adapter?.Attach(this);
            _holders = new List<ViewHolder>();
            RequestRows();
        }

        public virtual void SetLayoutManager(LayoutManager layout) { _layout = layout; RequestRows(); }
        /// <summary>
        /// The animator is only stored; no change is animated.
        /// </summary>
        public virtual void SetItemAnimator(ItemAnimator animator) => _animator = animator;
        public ItemAnimator GetItemAnimator() => _animator;

        internal void RequestRows()
        {
            if (_pending) return;
            _pending = true;
            Device.Post(() => { if (_pending) LayoutRows(); });
        }

        internal void MarkDirty(int position)
        {
            if (position >= 0 && position < _holders.Count) _holders[position].NeedsBind = true;
            RequestRows();
        }

        internal void MarkAllDirty()
        {
            foreach (var h in _holders) h.NeedsBind = true;
            RequestRows();
        }

        internal void RemoveRows(int start, int count)
        {
            // A removed holder keeps its last AdapterPosition here, where Android reports
            // NO_POSITION (-1) for it.
            for (int i = 0; i < count && start < _holders.Count; i++) _holders.RemoveAt(start);
            // Both positions move at once here, where Android updates the adapter position at once
            // and the layout position only at the next layout.
            for (int i = start; i < _holders.Count; i++) _holders[i].SetPosition(i);
            RequestRows();
        }

        /// <summary>The layout pass: one holder per position, created when missing or of another view type,
        /// bound when new or marked changed.</summary>
        void LayoutRows()
        {
            _pending = false;
            if (_adapter == null || _layout == null) return;
            int count = _adapter.ItemCount;
            var holders = new List<ViewHolder>(count);
            for (int i = 0; i < count; i++)
            {
                int type = _adapter.GetItemViewType(i);
                var h = i < _holders.Count ? _holders[i] : null;
                if (h == null || h.ItemViewType != type)
                {
                    h = _adapter.OnCreateViewHolder(this, type);
                    h.ItemViewType = type;
                    h.NeedsBind = true;
                }
                h.SetPosition(i);
                holders.Add(h);
                if (h.NeedsBind)
                {
                    h.NeedsBind = false;
                    _adapter.OnBindViewHolder(h, i);
                }
            }
            _holders = holders;
        }

        internal ViewHolder HolderAt(int row)
        {
            if (_pending) LayoutRows();
            if (row < 0 || row >= _holders.Count) throw new ArgumentOutOfRangeException(nameof(row), "row " + row + " of " + _holders.Count);
            return _holders[row];
        }

        public override bool DeviceDumpChildren => false;

        public override IList<View> DeviceRows
        {
            get
            {
                if (_pending) LayoutRows();
                return _holders.Select(h => h.ItemView).ToList();
            }
        }

        /// <summary>`tap ID ROW`: a tap in the middle of the row reaches the outermost view of the row that handles
        /// clicks (the row itself, or the container that fills it).</summary>
        public override void DeviceTapRow(int row)
        {
            var queue = new Queue<View>();
            queue.Enqueue(HolderAt(row).ItemView);
            while (queue.Count > 0)
            {
                var v = queue.Dequeue();
                if (v.Visibility != ViewStates.Visible) continue;
                if (v.HasClickHandler) { if (!v.PerformClick()) Device.Log("note: the row's " + v.DeviceTypeName + " is disabled"); return; }
                if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) queue.Enqueue(g.GetChildAt(i));
            }
            Device.Log("note: row " + row + " does not handle taps");
        }

        /// <summary>`swipe ID ROW`: a full swipe of that row through the attached ItemTouchHelper, in a direction
        /// its callback allows for the row.</summary>
        public override void DeviceSwipeRow(int row)
        {
            var holder = HolderAt(row);
            var callback = TouchHelper?.TouchCallback ?? throw new InvalidOperationException("no ItemTouchHelper is attached to this list");
            int swipeDirs = (callback.GetMovementFlags(this, holder) >> 8) & 0xff;
            int[] order = { ItemTouchHelper.Right, ItemTouchHelper.Left, ItemTouchHelper.End, ItemTouchHelper.Start, ItemTouchHelper.Up, ItemTouchHelper.Down };
            int dir = order.FirstOrDefault(d => (swipeDirs & d) != 0);
            if (dir == 0) { Device.Log("note: row " + row + " cannot be swiped"); return; }
            callback.OnSwiped(holder, dir);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<RecyclerView> _views = new List<RecyclerView>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal void Attach(RecyclerView view) => _views.Add(view);
            internal void Detach(RecyclerView view) => _views.Remove(view);

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged() { foreach (var v in _views) v.MarkAllDirty(); }
            public void NotifyItemChanged(int position) { foreach (var v in _views) v.MarkDirty(position); }
            public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) { foreach (var v in _views) v.RemoveRows(positionStart, itemCount); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            public View ItemView { get; }
            public int AdapterPosition { get; private set; } = -1;
            public int LayoutPosition { get; private set; } = -1;
            public int ItemViewType { get; internal set; }
            internal bool NeedsBind;

            internal void SetPosition(int position) { AdapterPosition = position; LayoutPosition = position; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
            public bool SupportsChangeAnimations { get; set; } = true;
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        /// <summary>
        /// reverseLayout is ignored: rows stay in adapter order, where Android lays them out from
        /// the end.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; set; }
    }

    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class DefaultItemAnimator : SimpleItemAnimator
    {
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Toolbar : ViewGroup
    {
        string _title;

        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var t = attrs?.GetAttributeValue(null, "title");
            if (t != null) _title = Resources.ResolveText(t);
        }

        public string Title { get => _title; set => _title = value; }

        public ICharSequence TitleFormatted
        {
            get => _title == null ? null : new Java.Lang.String(_title);
            set => _title = value?.ToString();
        }

        public override string DeviceText => _title;
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatSeekBar : SeekBar
    {
        public AppCompatSeekBar(Context context) : base(context) { }
        public AppCompatSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    /// <summary>Swipes: `swipe ID ROW` on the attached RecyclerView calls the callback's OnSwiped.</summary>
    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;

        RecyclerView _view;

        public ItemTouchHelper(Callback callback) { TouchCallback = callback; }

        internal Callback TouchCallback { get; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (_view != null && _view.TouchHelper == this) _view.TouchHelper = null;
            _view = recyclerView;
            if (_view != null) _view.TouchHelper = this;
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            /// <summary>Draws the row while it moves; the headless device has nothing to draw.</summary>
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }

            public static int MakeMovementFlags(int dragFlags, int swipeFlags) =>
                MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);

            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);
        }

        public abstract class SimpleCallback : Callback
        {
            readonly int _dragDirs, _swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs) { _dragDirs = dragDirs; _swipeDirs = swipeDirs; }

            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) =>
                MakeMovementFlags(_dragDirs, _swipeDirs);
        }
    }
}

namespace Android.Support.V7.Util
{
    using Android.Support.V7.Widget;

    /// <summary>Compares an old and a new list by the callback and tells the adapter which rows changed.</summary>
    public class DiffUtil : Java.Lang.Object
    {
        /// <summary>
        /// Items are compared only at the same position and only when both lists have the same
        /// size, where Android's DiffUtil also finds insertions, removals and moves.
        /// </summary>
        public static DiffResult CalculateDiff(Callback cb)
        {
            int oldSize = cb.OldListSize, newSize = cb.NewListSize;
            var changed = new List<int>();
            if (oldSize == newSize)
                for (int i = 0; i < newSize; i++)
                    if (!cb.AreItemsTheSame(i, i) || !cb.AreContentsTheSame(i, i)) changed.Add(i);
            return new DiffResult(oldSize, newSize, changed);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
        }

        public class DiffResult : Java.Lang.Object
        {
            readonly int _oldSize, _newSize;
            readonly List<int> _changed;

            internal DiffResult(int oldSize, int newSize, List<int> changed) { _oldSize = oldSize; _newSize = newSize; _changed = changed; }

            /// <summary>Same size: the rows that differ are rebound; another size: every row is.</summary>
            public void DispatchUpdatesTo(RecyclerView.Adapter adapter)
            {
                if (_oldSize != _newSize) { adapter.NotifyDataSetChanged(); return; }
                foreach (var i in _changed) adapter.NotifyItemChanged(i);
            }
        }
    }
}
