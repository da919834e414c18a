// Android device stand-in: MPAndroidChart (MikePhil.Charting). Charts keep their data, visible range and highlight so the
// screen dump shows them and `tap CHART ROW` selects a point; drawing (renderers, canvas) is compile surface only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Interfaces.Datasets;
using MikePhil.Charting.Listener;
using MikePhil.Charting.Util;
using ChartHighlight = MikePhil.Charting.Highlight.Highlight;

namespace MikePhil.Charting.Animation
{
    public class ChartAnimator : Java.Lang.Object { }
}

namespace MikePhil.Charting.Formatter
{
    public interface IAxisValueFormatter
    {
        string GetFormattedValue(float value, AxisBase axis);
    }

    public class DefaultAxisValueFormatter : Java.Lang.Object, IAxisValueFormatter
    {
        public string GetFormattedValue(float value, AxisBase axis) => value.ToString("0.#", CultureInfo.InvariantCulture);
    }
}

namespace MikePhil.Charting.Highlight
{
    public class Highlight : Java.Lang.Object
    {
        public Highlight(float x, float y, int dataSetIndex) { X = x; Y = y; DataSetIndex = dataSetIndex; }
        public float X { get; }
        public float Y { get; }
        public int DataSetIndex { get; }
        /// <summary>
        /// MPAndroidChart's equalTo compares the data set index, x, stack index and data index but
        /// not y, while this stub compares x, y and the data set index only.
        /// </summary>
        public bool EqualTo(Highlight h) => h != null && h.X == X && h.Y == Y && h.DataSetIndex == DataSetIndex;
    }
}

namespace MikePhil.Charting.Data
{
    public class Entry : Java.Lang.Object
    {
        public Entry(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public float GetX() => X;
        public float GetY() => Y;
        public override string ToString() => "Entry, x: " + X.ToString(CultureInfo.InvariantCulture) + " y: " + Y.ToString(CultureInfo.InvariantCulture);
    }

    public class LineDataSet : Java.Lang.Object, ILineDataSet
    {
        readonly List<Entry> _entries;

        public LineDataSet(IList<Entry> yVals, string label)
        {
            // MPAndroidChart's DataSet keeps the list it is given, so later changes to that list
            // show in the chart; this stub copies it, so the chart sees only the entries present
            // at construction.
            _entries = yVals != null ? new List<Entry>(yVals) : new List<Entry>();
            Label = label;
        }

        public string Label { get; set; }
        public IList<Entry> Values => _entries;
        public int EntryCount => _entries.Count;
        public Entry GetEntryForIndex(int index) => _entries[index];
        /// <summary>
        /// Only an entry whose x matches exactly is found here, and a miss gives null;
        /// MPAndroidChart searches the sorted entries and by default returns the closest one.
        /// </summary>
        public Entry GetEntryForXValue(float x) => _entries.FirstOrDefault(e => e.X == x);
        public float XMin => _entries.Count == 0 ? 0 : _entries.Min(e => e.X);
        public float XMax => _entries.Count == 0 ? 0 : _entries.Max(e => e.X);
        public float YMin => _entries.Count == 0 ? 0 : _entries.Min(e => e.Y);
        public float YMax => _entries.Count == 0 ? 0 : _entries.Max(e => e.Y);

        public Drawable FillDrawable { get; set; }
        public float CircleHoleRadius { get; set; } = 4f;
        public float CircleRadius { get; set; } = 8f;
        public float LineWidth { get; set; } = 1f;
        public int Color { get; private set; }

        /// <summary>
        /// The circle colour, fill, highlight indicator and value-drawing settings are ignored in
        /// this stub, whereas MPAndroidChart stores each of them for its renderers.
        /// </summary>
        public void SetCircleColor(int color) { }
        public void SetColor(int color) { Color = color; }
        public void SetColor(int color, int alpha) { Color = Android.Graphics.Color.Argb(alpha, Android.Graphics.Color.GetRedComponent(color), Android.Graphics.Color.GetGreenComponent(color), Android.Graphics.Color.GetBlueComponent(color)); }
        public void SetDrawFilled(bool filled) { }
        public void SetDrawHighlightIndicators(bool enabled) { }
        public void SetDrawValues(bool enabled) { }
    }

    public class LineData : Java.Lang.Object
    {
        readonly List<ILineDataSet> _sets;

        public LineData(params ILineDataSet[] dataSets) { _sets = dataSets?.Where(s => s != null).ToList() ?? new List<ILineDataSet>(); }

        public int DataSetCount => _sets.Count;
        public ILineDataSet GetDataSetByIndex(int index) => index >= 0 && index < _sets.Count ? _sets[index] : null;
        public int EntryCount => _sets.Sum(s => s.EntryCount);
        public float XMin => _sets.Where(s => s.EntryCount > 0).Select(s => s.XMin).DefaultIfEmpty(0).Min();
        public float XMax => _sets.Where(s => s.EntryCount > 0).Select(s => s.XMax).DefaultIfEmpty(0).Max();
        public float YMin => _sets.Where(s => s.EntryCount > 0).Select(s => s.YMin).DefaultIfEmpty(0).Min();
        public float YMax => _sets.Where(s => s.EntryCount > 0).Select(s => s.YMax).DefaultIfEmpty(0).Max();

        public Entry GetEntryForHighlight(ChartHighlight h)
        {
            var set = h == null ? null : GetDataSetByIndex(h.DataSetIndex);
            return set?.GetEntryForXValue(h.X);
        }
    }
}

namespace MikePhil.Charting.Interfaces.Datasets
{
    public interface ILineDataSet
    {
        string Label { get; set; }
        int EntryCount { get; }
        Entry GetEntryForIndex(int index);
        Entry GetEntryForXValue(float x);
        float XMin { get; }
        float XMax { get; }
        float YMin { get; }
        float YMax { get; }
    }
}

namespace MikePhil.Charting.Listener
{
    public abstract class ChartTouchListener : Java.Lang.Object
    {
        public enum ChartGesture { None, Drag, XZoom, YZoom, PinchZoom, Rotate, SingleTap, DoubleTap, LongPress, Fling }
    }

    public interface IOnChartValueSelectedListener
    {
        void OnValueSelected(Entry e, ChartHighlight h);
        void OnNothingSelected();
    }

    public interface IOnChartValueSelectedListenerSupport : IOnChartValueSelectedListener { }

    public interface IOnChartGestureListener
    {
        void OnChartGestureStart(MotionEvent me, ChartTouchListener.ChartGesture lastPerformedGesture);
        void OnChartGestureEnd(MotionEvent me, ChartTouchListener.ChartGesture lastPerformedGesture);
        void OnChartLongPressed(MotionEvent me);
        void OnChartDoubleTapped(MotionEvent me);
        void OnChartSingleTapped(MotionEvent me);
        void OnChartFling(MotionEvent me1, MotionEvent me2, float velocityX, float velocityY);
        void OnChartScale(MotionEvent me, float scaleX, float scaleY);
        void OnChartTranslate(MotionEvent me, float dX, float dY);
    }

    public interface IOnChartGestureListenerSupport : IOnChartGestureListener { }
}

namespace MikePhil.Charting.Util
{
    public class MPPointF : Java.Lang.Object
    {
        public float X, Y;
        public MPPointF() { }
        public MPPointF(float x, float y) { X = x; Y = y; }
        public static MPPointF GetInstance(float x, float y) => new MPPointF(x, y);
        /// <summary>
        /// Recycling does nothing here and GetInstance always allocates, unlike MPAndroidChart,
        /// which takes points from and returns them to an object pool.
        /// </summary>
        public static void RecycleInstance(MPPointF instance) { }
    }

    public class MPPointD : Java.Lang.Object
    {
        public double X, Y;
        public MPPointD(double x, double y) { X = x; Y = y; }
    }

    public sealed class FSize : Java.Lang.Object
    {
        public float Width, Height;
        public static FSize GetInstance(float width, float height) => new FSize { Width = width, Height = height };
        public static void RecycleInstance(FSize instance) { }
    }

    public abstract class Utils : Java.Lang.Object
    {
        public static int CalcTextWidth(Paint paint, string demoText) => (int)paint.MeasureText(demoText);

        public static FSize GetSizeOfRotatedRectangleByDegrees(float rectangleWidth, float rectangleHeight, float degrees)
        {
            var r = degrees * Math.PI / 180.0;
            return FSize.GetInstance(
                (float)Math.Abs(rectangleWidth * Math.Cos(r)) + (float)Math.Abs(rectangleHeight * Math.Sin(r)),
                (float)Math.Abs(rectangleWidth * Math.Sin(r)) + (float)Math.Abs(rectangleHeight * Math.Cos(r)));
        }
    }

    // The chart's content area in pixels (a phone-sized default: nothing lays the chart out).
    public class ViewPortHandler : Java.Lang.Object
    {
        public float ChartWidth { get; } = 1000f;
        public float ChartHeight { get; } = 600f;
        public float OffsetLeftPx { get; set; }
        public float OffsetRightPx { get; set; }
        public float OffsetTopPx { get; set; }
        public float OffsetBottomPx { get; set; }

        public float ContentLeft() => OffsetLeftPx;
        public float ContentTop() => OffsetTopPx;
        public float ContentRight() => ChartWidth - OffsetRightPx;
        public float ContentBottom() => ChartHeight - OffsetBottomPx;
        public float ContentWidth() => ContentRight() - ContentLeft();
        public float ContentHeight() => ContentBottom() - ContentTop();
        public float OffsetRight() => OffsetRightPx;
        public bool IsInBoundsX(float x) => x >= ContentLeft() - 1 && x <= ContentRight() + 1;
    }

    // Maps chart values to pixels for the visible x range and the y axis range.
    public class Transformer : Java.Lang.Object
    {
        readonly ViewPortHandler _viewPort;
        float _xMin, _xRange = 1, _yMin, _yRange = 1;

        public Transformer(ViewPortHandler viewPortHandler) { _viewPort = viewPortHandler; }

        public void PrepareMatrixValuePx(float xChartMin, float deltaX, float deltaY, float yChartMin)
        {
            _xMin = xChartMin; _xRange = deltaX == 0 ? 1 : deltaX;
            _yMin = yChartMin; _yRange = deltaY == 0 ? 1 : deltaY;
        }

        public void PointValuesToPixel(float[] pts)
        {
            for (var i = 0; i + 1 < pts.Length; i += 2)
            {
                pts[i] = _viewPort.ContentLeft() + (pts[i] - _xMin) / _xRange * _viewPort.ContentWidth();
                pts[i + 1] = _viewPort.ContentBottom() - (pts[i + 1] - _yMin) / _yRange * _viewPort.ContentHeight();
            }
        }

        public MPPointD GetValuesByTouchPoint(float x, float y) =>
            new MPPointD(_xMin + (x - _viewPort.ContentLeft()) / _viewPort.ContentWidth() * _xRange,
                _yMin + (_viewPort.ContentBottom() - y) / _viewPort.ContentHeight() * _yRange);
    }
}

namespace MikePhil.Charting.Components
{
    public abstract class ComponentBase : Java.Lang.Object
    {
        public bool Enabled { get; set; } = true;
        public float TextSize { get; set; } = 10f;
        public float XOffset { get; set; } = 5f;
        public int TextColor { get; set; } = Color.Black;
        public Typeface Typeface { get; set; }
    }

    public class Description : ComponentBase
    {
        public string Text { get; set; } = "Description Label";
    }

    public class Legend : ComponentBase { }

    public abstract class AxisBase : ComponentBase
    {
        IAxisValueFormatter _formatter;
        float _min, _max;

        public float[] MEntries = new float[0];
        public float[] MCenteredEntries = new float[0];
        public int MEntryCount;

        public IAxisValueFormatter ValueFormatter
        {
            get => _formatter ?? (_formatter = new DefaultAxisValueFormatter());
            set => _formatter = value;
        }

        public bool IsCenterAxisLabelsEnabled { get; }
        public bool IsAxisMinCustom { get; private set; }
        public bool IsAxisMaxCustom { get; private set; }
        public float AxisMinimum { get => _min; set { _min = value; IsAxisMinCustom = true; } }
        public float AxisMaximum { get => _max; set { _max = value; IsAxisMaxCustom = true; } }
        public float GridLineWidth { get; set; } = 1f;
        public int AxisLineColor { get; set; } = unchecked((int)0xff808080);
        public int GridColor { get; set; } = unchecked((int)0xff808080);
        public bool DrawLabels { get; private set; } = true;
        public int LabelCount { get; private set; } = 6;
        public bool ForceLabels { get; private set; }

        public void SetDrawAxisLine(bool enabled) { }
        public void SetDrawGridLines(bool enabled) { }
        public void SetDrawLabels(bool enabled) { DrawLabels = enabled; }
        public void SetLabelCount(int count, bool force) { LabelCount = Math.Max(2, Math.Min(25, count)); ForceLabels = force; }

        // Range from the data unless the app fixed it; entries spread evenly over it.
        internal void Calculate(float dataMin, float dataMax)
        {
            if (!IsAxisMinCustom) _min = dataMin;
            if (!IsAxisMaxCustom) _max = dataMax;
            // Unless labels are forced, MPAndroidChart rounds the label interval to a significant
            // step, so its labels need not split the range evenly; this stub spreads entries
            // evenly and caps their count at the range plus one, so a range of 0 to 3 with 6
            // labels gives 4 entries: 0, 1, 2, 3.
            var count = ForceLabels ? LabelCount : Math.Max(1, Math.Min(LabelCount, (int)(_max - _min) + 1));
            MEntryCount = count;
            MEntries = new float[count];
            MCenteredEntries = new float[count];
            var step = count > 1 ? (_max - _min) / (count - 1) : 0;
            for (var i = 0; i < count; i++)
            {
                MEntries[i] = _min + step * i;
                MCenteredEntries[i] = MEntries[i] + step / 2;
            }
        }
    }

    public class XAxis : AxisBase
    {
        public int MLabelWidth = 1, MLabelHeight = 1, MLabelRotatedWidth = 1, MLabelRotatedHeight = 1;

        public float LabelRotationAngle { get; set; }
        public bool IsAvoidFirstLastClippingEnabled { get; }

        public string LongestLabel =>
            MEntries.Select(v => ValueFormatter.GetFormattedValue(v, this) ?? "").OrderByDescending(s => s.Length).FirstOrDefault() ?? "";
    }

    public class YAxis : AxisBase
    {
        public enum AxisDependency { Left, Right }

        public YAxis() { }
        /// <summary>
        /// The position is ignored, so both axes look alike in this stub, while MPAndroidChart
        /// stores it as the axis dependency.
        /// </summary>
        public YAxis(AxisDependency position) { }
    }

    public class LimitLine : ComponentBase
    {
        public enum LimitLabelPosition { LeftTop, LeftBottom, RightTop, RightBottom }

        public LimitLine(float limit) : this(limit, "") { }
        /// <summary>
        /// The limit value is ignored here, whereas MPAndroidChart keeps it and the line is drawn
        /// at it.
        /// </summary>
        public LimitLine(float limit, string label) { Label = label; }

        public string Label { get; set; }
        public float LineWidth { get; set; } = 2f;
        public LimitLabelPosition LabelPosition { get; set; } = LimitLabelPosition.RightTop;
        public Paint.Style TextStyle { get; set; } = Paint.Style.FillAndStroke;
    }

    public interface IMarker
    {
        MPPointF Offset { get; }
        void RefreshContent(Entry e, ChartHighlight highlight);
    }

    // A marker is a layout inflated into a RelativeLayout; the chart refreshes it for the highlighted entry.
    public class MarkerView : RelativeLayout, IMarker
    {
        public MarkerView(Context context, int layoutResource) : base(context)
        {
            LayoutInflater.From(context).Inflate(layoutResource, this, true);
        }

        public MPPointF Offset { get; private set; } = new MPPointF();

        public void SetOffset(float offsetX, float offsetY) { Offset = new MPPointF(offsetX, offsetY); }
        public virtual void RefreshContent(Entry e, ChartHighlight highlight) { }
    }
}

namespace MikePhil.Charting.Renderer
{
    public abstract class AxisRenderer : Java.Lang.Object
    {
        protected ViewPortHandler MViewPortHandler;
        protected AxisBase MAxis;
        protected Transformer MTrans;
        protected Paint MAxisLabelPaint = new Paint(PaintFlags.AntiAlias);
        protected Paint MLimitLinePaint = new Paint(PaintFlags.AntiAlias);

        protected AxisRenderer(ViewPortHandler viewPortHandler, Transformer trans, AxisBase axis)
        {
            MViewPortHandler = viewPortHandler;
            MTrans = trans;
            MAxis = axis;
        }
    }

    public class XAxisRenderer : AxisRenderer
    {
        protected XAxis MXAxis;

        public XAxisRenderer(ViewPortHandler viewPortHandler, XAxis xAxis, Transformer trans) : base(viewPortHandler, trans, xAxis)
        {
            MXAxis = xAxis;
        }

        protected virtual void ComputeSize()
        {
            MAxisLabelPaint.SetTypeface(MXAxis.Typeface);
            MAxisLabelPaint.TextSize = MXAxis.TextSize;
            var longest = MXAxis.LongestLabel;
            var size = Utils.GetSizeOfRotatedRectangleByDegrees(Utils.CalcTextWidth(MAxisLabelPaint, longest), MAxisLabelPaint.TextSize, MXAxis.LabelRotationAngle);
            MXAxis.MLabelWidth = Utils.CalcTextWidth(MAxisLabelPaint, longest);
            MXAxis.MLabelHeight = (int)MAxisLabelPaint.TextSize;
            MXAxis.MLabelRotatedWidth = (int)Math.Round(size.Width);
            MXAxis.MLabelRotatedHeight = (int)Math.Round(size.Height);
        }

        protected virtual void DrawLabels(Canvas c, float pos, MPPointF anchor)
        {
            var positions = new float[MXAxis.MEntryCount * 2];
            for (var i = 0; i < positions.Length; i += 2)
                positions[i] = MXAxis.MEntries[i / 2];
            MTrans.PointValuesToPixel(positions);
            for (var i = 0; i < positions.Length; i += 2)
                if (MViewPortHandler.IsInBoundsX(positions[i]))
                    DrawLabel(c, MXAxis.ValueFormatter.GetFormattedValue(MXAxis.MEntries[i / 2], MXAxis), positions[i], pos, anchor, MXAxis.LabelRotationAngle);
        }

        protected virtual void DrawLabel(Canvas c, string formattedLabel, float x, float y, MPPointF anchor, float angleDegrees)
        {
            c.DrawText(formattedLabel, x, y, MAxisLabelPaint);
        }

        public virtual void RenderLimitLineLabel(Canvas c, LimitLine limitLine, float[] position, float yOffset)
        {
            if (!string.IsNullOrEmpty(limitLine.Label))
                c.DrawText(limitLine.Label, position[0] + limitLine.XOffset, MViewPortHandler.ContentTop() + yOffset, MLimitLinePaint);
        }
    }
}

namespace MikePhil.Charting.Charts
{
    public abstract class Chart : ViewGroup
    {
        protected Chart(Context context) : base(context) { }
        protected Chart(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Description Description { get; } = new Description();
        public Legend Legend { get; } = new Legend();
        public XAxis XAxis { get; } = new XAxis();
        public ViewPortHandler ViewPortHandler { get; } = new ViewPortHandler();
        public IMarker Marker { get; set; }
        public IOnChartGestureListener OnChartGestureListener { get; set; }
        public IOnChartValueSelectedListener ValueSelectedListener { get; private set; }
        public bool DragDecelerationEnabled { get; set; } = true;
        public bool TouchEnabled { get; private set; } = true;
        public bool HighlightPerTapEnabled { get; set; } = true;
        public string NoDataText { get; private set; } = "No chart data available.";
        public ChartHighlight Highlighted { get; protected set; }

        public void SetNoDataText(string text) { NoDataText = text; }
        /// <summary>
        /// The colour is ignored, while MPAndroidChart uses it to paint the no-data text.
        /// </summary>
        public void SetNoDataTextColor(int color) { }
        public void SetTouchEnabled(bool enabled) { TouchEnabled = enabled; }
        public void SetOnChartValueSelectedListener(IOnChartValueSelectedListener l) { ValueSelectedListener = l; }
    }

    public abstract class BarLineChartBase : Chart
    {
        float _lowestVisibleX, _visibleRange;
        bool _rangeLimited;

        protected BarLineChartBase(Context context) : base(context) { }
        protected BarLineChartBase(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public YAxis AxisLeft { get; } = new YAxis(YAxis.AxisDependency.Left);
        public YAxis AxisRight { get; } = new YAxis(YAxis.AxisDependency.Right);
        public bool DoubleTapToZoomEnabled { get; set; } = true;
        public bool PinchZoom { get; private set; }

        protected abstract float DataXMin { get; }
        protected abstract float DataXMax { get; }
        protected abstract bool HasData { get; }

        public float LowestVisibleX => _lowestVisibleX;
        public float HighestVisibleX => _lowestVisibleX + VisibleRange;
        float VisibleRange => _rangeLimited ? Math.Min(_visibleRange, DataXMax - DataXMin) : DataXMax - DataXMin;

        public void SetPinchZoom(bool enabled) { PinchZoom = enabled; }
        /// <summary>
        /// The scale and border settings are ignored here, while MPAndroidChart stores them for
        /// touch handling and drawing.
        /// </summary>
        public void SetScaleEnabled(bool enabled) { }
        public void SetDrawBorders(bool enabled) { }

        public void FitScreen() { _rangeLimited = false; _lowestVisibleX = DataXMin; }

        public void SetVisibleXRangeMaximum(float maxXRange)
        {
            _rangeLimited = true;
            _visibleRange = maxXRange;
            MoveViewToX(_lowestVisibleX);
        }

        public void MoveViewToX(float xValue)
        {
            _lowestVisibleX = Math.Max(DataXMin, Math.Min(xValue, DataXMax - VisibleRange));
            Invalidate();
        }

        // The animation ends where a plain move ends; the view is there when the app next looks.
        public void MoveViewToAnimated(float xValue, float yValue, YAxis.AxisDependency axis, long duration) => MoveViewToX(xValue);

        public MPPointD GetValuesByTouchPoint(float x, float y, YAxis.AxisDependency axis)
        {
            var yAxis = axis == YAxis.AxisDependency.Left ? AxisLeft : AxisRight;
            var trans = new Transformer(ViewPortHandler);
            trans.PrepareMatrixValuePx(_lowestVisibleX, VisibleRange, yAxis.AxisMaximum - yAxis.AxisMinimum, yAxis.AxisMinimum);
            return trans.GetValuesByTouchPoint(x, y);
        }

        protected void ResetView(float dataMin)
        {
            _lowestVisibleX = dataMin;
            _rangeLimited = false;
        }

        // `swipe CHART X`: drag the chart so that x = X is at its left edge, as a finger would, then end the gesture.
        public override void DeviceSwipeRow(int row)
        {
            if (!TouchEnabled || !HasData)
                return;
            OnChartGestureListener?.OnChartGestureStart(null, ChartTouchListener.ChartGesture.Drag);
            var before = _lowestVisibleX;
            MoveViewToX(row);
            OnChartGestureListener?.OnChartTranslate(null, before - _lowestVisibleX, 0);
            OnChartGestureListener?.OnChartGestureEnd(null, ChartTouchListener.ChartGesture.Drag);
        }
    }

    public class LineChart : BarLineChartBase
    {
        LineData _data;

        public LineChart(Context context) : base(context) { }
        public LineChart(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public LineData Data
        {
            get => _data;
            set
            {
                _data = value;
                Highlighted = null;
                if (value != null)
                {
                    ResetView(value.XMin);
                    XAxis.Calculate(value.XMin, value.XMax);
                    AxisLeft.Calculate(value.YMin, value.YMax);
                    AxisRight.Calculate(value.YMin, value.YMax);
                }
                Invalidate();
            }
        }

        protected override float DataXMin => _data?.XMin ?? 0;
        protected override float DataXMax => _data?.XMax ?? 0;
        protected override bool HasData => _data != null && _data.EntryCount > 0;

        public void Clear()
        {
            _data = null;
            Highlighted = null;
            Invalidate();
        }

        public void HighlightValue(ChartHighlight high) => HighlightValue(high, false);

        public void HighlightValue(ChartHighlight high, bool callListener)
        {
            var e = high == null ? null : _data?.GetEntryForHighlight(high);
            Highlighted = e == null ? null : high;
            if (e != null)
                Marker?.RefreshContent(e, high);
            if (callListener && ValueSelectedListener != null)
            {
                if (Highlighted == null)
                    ValueSelectedListener.OnNothingSelected();
                else
                    ValueSelectedListener.OnValueSelected(e, high);
            }
            Invalidate();
        }

        // `tap CHART ROW`: a tap on entry ROW of the first data set; a tap on the selected one, or off the points, deselects.
        public override void DeviceTapRow(int row)
        {
            if (!TouchEnabled || !HighlightPerTapEnabled || !HasData)
            {
                Android.App.Device.Log("chart: " + (HasData ? "touch is off" : NoDataText));
                return;
            }
            var set = _data.GetDataSetByIndex(0);
            ChartHighlight h = null;
            if (set != null && row >= 0 && row < set.EntryCount)
            {
                var e = set.GetEntryForIndex(row);
                h = new ChartHighlight(e.X, e.Y, 0);
            }
            if (h == null || h.EqualTo(Highlighted))
                h = null;
            OnChartGestureListener?.OnChartGestureStart(null, ChartTouchListener.ChartGesture.SingleTap);
            OnChartGestureListener?.OnChartSingleTapped(null);
            HighlightValue(h, true);
            OnChartGestureListener?.OnChartGestureEnd(null, ChartTouchListener.ChartGesture.SingleTap);
        }

        string Point(Entry e) =>
            (XAxis.ValueFormatter.GetFormattedValue(e.X, XAxis) is string s && s.Length > 0 ? s : e.X.ToString(CultureInfo.InvariantCulture))
            + "=" + e.Y.ToString(CultureInfo.InvariantCulture);

        public override string DeviceText
        {
            get
            {
                if (!HasData)
                    return NoDataText;
                var parts = new List<string>();
                for (var i = 0; i < _data.DataSetCount; i++)
                {
                    var set = _data.GetDataSetByIndex(i);
                    var points = Enumerable.Range(0, set.EntryCount).Select(n => set.GetEntryForIndex(n));
                    parts.Add((string.IsNullOrEmpty(set.Label) ? "set " + (i + 1) : set.Label) + ": " + string.Join(" ", points.Select(Point)));
                }
                var text = string.Join("; ", parts);
                text += " | visible " + LowestVisibleX.ToString(CultureInfo.InvariantCulture) + ".." + HighestVisibleX.ToString(CultureInfo.InvariantCulture);
                var selected = _data.GetEntryForHighlight(Highlighted);
                if (selected != null)
                    text += " | selected " + Point(selected);
                return text;
            }
        }
    }
}
