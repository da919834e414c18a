/*
 * Adds swipe-right-to-delete to a RecyclerView whose adapter implements ISwipeableAdapter.
 * GetMovementFlags stops header rows and holders that have no position from being swiped. OnSwiped
 * passes the row's adapter position and model Id to the callback the caller supplied. While the
 * row moves, OnChildDraw paints a red rounded rectangle under the item that grows with the swipe,
 * and a white delete icon on top of it. The base class then draws the moved item. RRDrawable is
 * the throwaway drawable for that rectangle, created again on every draw with the current offset.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.Business.Enums;
using DallaVik.Droid.UI.Adapters.MyData;

namespace DallaVik.Droid.UI.Adapters.ChartSettings
{
    public class SwipeToDeleteCallback : ItemTouchHelper.SimpleCallback
    {
        private Paint _clearPaint;
        private Drawable _deleteIcon;
        private Color _backgroundColor;
        private Action<int, int> _onSwipedCallback;
        private Context _context;
        private ISwipeableAdapter _adapter;

        /// <summary>
        /// ActionStateIdle is 0, so no drag directions are allowed; only swiping to the right is
        /// enabled.
        /// </summary>
        public SwipeToDeleteCallback(Context context, Action<int, int> onSwipedCallback, ISwipeableAdapter adapter) : base(ItemTouchHelper.ActionStateIdle, ItemTouchHelper.Right)

        {
            _adapter = adapter;
            _onSwipedCallback = onSwipedCallback;
            _context = context;
            _clearPaint = new Paint();
            // The Clear transfer mode erases pixels instead of painting them; ClearCanvas relies
            // on this.
            _clearPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));
            _backgroundColor = new Color(ContextCompat.GetColor(context, Resource.Color.red));
            _deleteIcon = ContextCompat.GetDrawable(context, Resource.Drawable.ic_delete_white_24dp);
            _deleteIcon.SetTintList(ContextCompat.GetColorStateList(context, Resource.Color.white));
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // AdapterPosition is negative when the holder is not bound to a position. Returning 0
            // flags for such holders and for header rows means they cannot be swiped.
            if (viewHolder.AdapterPosition < 0 || _adapter.GetModel()[viewHolder.AdapterPosition].ViewType == EDataListViewType.Header)
            {
                return 0;
            }
            else
            {
                return base.GetMovementFlags(recyclerView, viewHolder);
            }
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder,
            RecyclerView.ViewHolder target)
        {
            // Returning false means rows are never reordered by dragging.
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // The Id is read from a new snapshot of the adapter's model at the swiped position, so
            // the callback gets both the list index and the record identity.
            _onSwipedCallback?.Invoke(viewHolder.AdapterPosition, _adapter.GetModel()[viewHolder.AdapterPosition].Id);
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView,
            RecyclerView.ViewHolder viewHolder, float dX,
            float dY, int actionState, bool isCurrentlyActive)
        {
            View itemView = viewHolder.ItemView;
            int itemHeight = itemView.Bottom - itemView.Top;

            // When the item is at rest and not being touched, only a clearing rectangle at its
            // right edge is drawn; the red background and the icon are skipped.
            if (dX == 0f && !isCurrentlyActive)
            {
                ClearCanvas(c, itemView.Right + dX, itemView.Top, itemView.Right, itemView.Bottom);
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                return;
            }

            var cornerRadius = _context.Resources.GetDimension(Resource.Dimension.card_view_corner_radius);
            // dX is the current horizontal swipe offset, so the rectangle's width follows the
            // finger.
            var rrDrawable = new RRDrawable(_backgroundColor, (int) cornerRadius, itemView, dX);

            rrDrawable.Draw(c);

            // The icon is centered vertically, and its left margin equals the vertical gap. For
            // example, an item 120 high with a 48-high icon gives a gap of 36, so the icon's top
            // is Top+36 and its left edge is Left+36.
            int iconTop = itemView.Top + (itemHeight - _deleteIcon.IntrinsicHeight) / 2;
            int iconMargin = (itemHeight - _deleteIcon.IntrinsicHeight) / 2;
            int iconLeft = itemView.Left + iconMargin;
            int iconRight = itemView.Left + iconMargin + _deleteIcon.IntrinsicWidth;
            int iconBottom = iconTop + _deleteIcon.IntrinsicHeight;

            _deleteIcon.SetBounds(iconLeft, iconTop, iconRight, iconBottom);
            _deleteIcon.Draw(c);

            // The base class is called last, so the translated item is drawn over the background
            // and icon.
            base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }

        private void ClearCanvas(Canvas c, float left, float top, float right, float bottom)
        {
            if (c != null)
            {
                c.DrawRect(left, top, right, bottom, _clearPaint);
            }
        }
    }

    public class RRDrawable : ColorDrawable
    {
        int _radius;
        View _itemView;
        float _dX;

        /// <summary>
        /// Anti-aliasing smooths the rounded corners.
        /// </summary>
        Paint paint = new Paint(PaintFlags.AntiAlias);

        public RRDrawable(Color color, int radius, View itemView, float dX)
        {
            _dX = dX;
            _radius = radius;
            paint.Color = color;
            _itemView = itemView;
            paint.SetStyle(Paint.Style.Fill);
        }

        public override void Draw(Canvas canvas)
        {
            // The rectangle spans from the item's left edge to Left plus the offset cut to an int.
            // For example, Left 0 and dX 150.7 give 0 to 150.
            canvas.DrawRoundRect(new RectF(_itemView.Left, _itemView.Top, _itemView.Left + (int)_dX, _itemView.Bottom), _radius, _radius, paint);
        }

        /// <summary>
        /// Alpha and color filter requests are ignored; the paint keeps the color passed to the
        /// constructor.
        /// </summary>
        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public override int Opacity
        {
            get { return -3; } // PixelFormat.TRANSLUCENT
        }
    }
}
