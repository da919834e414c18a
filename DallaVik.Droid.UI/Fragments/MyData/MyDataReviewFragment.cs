/*
 * Shows one measurement's recorded values as a line chart that can be paged through a fixed-width
 * window of points, with a summary of the count and latest value, and an overlay for a tapped
 * point. The constructor stores the measurement, its group and two colours. OnCreateView binds and
 * styles the views and wires the chevron, latest-button and chart callbacks. UpdateChart must then
 * be called with the data. It plots each row at its list index, sizes the window and starts at the
 * newest points. SetChartRange moves the viewport and refreshes the controls and date labels, and
 * every paging path (clicks, drags) goes through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.Models;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.UI.Adapters.ChartSettings;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Helpers;
using Android.Graphics.Drawables;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Data;
using MikePhil.Charting.Highlight;
using MikePhil.Charting.Interfaces.Datasets;
using MikePhil.Charting.Listener;
using MikePhil.Charting.Util;
using Android.Graphics;

namespace DallaVik.Droid.UI.Fragments.MyData
{
    /// <summary>
    /// Implements the chart's selection and gesture listener interfaces so the chart, registered in
    /// OnCreateView, calls back into this fragment.
    /// </summary>
    public class MyDataReviewFragment : BaseFragment, IOnChartValueSelectedListenerSupport, IOnChartGestureListenerSupport
    {
        MeasurementModel _measurement;
        MeasurementGroupModel _measurementGroup;
        /// <summary>
        /// Rows in the order passed to UpdateChart; a row's index here is its X value on the chart,
        /// which is how X positions are mapped back to rows.
        /// </summary>
        List<MeasurementDataModel> _data;
        TextView _chartData1, _chartData2, _chartDate, _selectedMeasurementDate, _selectedMeasurementValue, _chartdateRange;
        LineChart _chart;
        LinearLayout _selectedMeasurementOverlay;
        ImageView _prevChev, _nextChev;
        string _dateFormat;
        /// <summary>
        /// _currentMin is the index of the first visible point; _maxDataPoints is how many points
        /// the window shows, at most Constants.MaxGraphDataPoints. UpdateChart sets both.
        /// </summary>
        int _currentMin, _maxDataPoints;
        Button _latestButton;
        readonly float CHART_FONT_SIZE = 11;
        Android.Graphics.Color _primaryColor;
        Android.Graphics.Color _primaryColorDark;
        /// <summary>
        /// Runs the delayed position snap posted by SetChartRange.
        /// </summary>
        Handler _handler = new Handler();

        public MyDataReviewFragment(MeasurementModel measurement, MeasurementGroupModel measurementGroup, Android.Graphics.Color PrimaryColor, Android.Graphics.Color PrimaryColorDark)
        {
            _measurement = measurement;
            _measurementGroup = measurementGroup;
            _primaryColor = PrimaryColor;
            _primaryColorDark = PrimaryColorDark;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Format used for every date label in this fragment.
            _dateFormat = Resources.GetString(Resource.String.dateFormatShort);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = inflater.Inflate(Resource.Layout.my_data_review_fragment, container, false);
            TextView noTestsTitle = v.FindViewById<TextView>(Resource.Id.measurement_review_no_tests_title);
            TextView lastResultTitle = v.FindViewById<TextView>(Resource.Id.measurement_review_last_result_title);
            View overlayView = v.FindViewById<View>(Resource.Id.measurement_review_chart_top_overlay);
            _chartData1 = v.FindViewById<TextView>(Resource.Id.measurement_review_no_tests);
            _chartData2 = v.FindViewById<TextView>(Resource.Id.measurement_review_last_result);
            _chart = v.FindViewById<LineChart>(Resource.Id.measurement_review_chart);
            TextView screenTitle = v.FindViewById<TextView>(Resource.Id.measurement_review_measurement_name);
            ImageView arrow = v.FindViewById<ImageView>(Resource.Id.measurement_review_measurement_date_arrow);
            _chartDate = v.FindViewById<TextView>(Resource.Id.measurement_review_measurement_chart_date);
            TextView measurementDateTitle = v.FindViewById<TextView>(Resource.Id.measurement_review_measurement_date_title);
            TextView changeViewTitle = v.FindViewById<TextView>(Resource.Id.measurement_review_change_measurement_text);
            _selectedMeasurementOverlay = v.FindViewById<LinearLayout>(Resource.Id.measurement_review_measurement_selected_overlay);
            _selectedMeasurementDate = v.FindViewById<TextView>(Resource.Id.measurement_review_measurement_selected_date);
            _selectedMeasurementValue = v.FindViewById<TextView>(Resource.Id.measurement_review_measurement_selected_value);
            ImageView close = v.FindViewById<ImageView>(Resource.Id.measurement_review_close_overlay);
            ImageView icon = v.FindViewById<ImageView>(Resource.Id.measurement_review_change_measurement_icon);
            _latestButton = v.FindViewById<Button>(Resource.Id.measurement_review_latest_button);
            _nextChev = v.FindViewById<ImageView>(Resource.Id.measurement_review_chevron_right);
            _prevChev = v.FindViewById<ImageView>(Resource.Id.measurement_review_chevron_left);
            _chartdateRange = v.FindViewById<TextView>(Resource.Id.measurement_review_measurement_chart_date_absolute);

            noTestsTitle.Text = Dictionary.Get("MyDataNumberOfTests");
            lastResultTitle.Text = Dictionary.Get("MyDataLastResult");
            screenTitle.Text = _measurement.DisplayName;
            measurementDateTitle.Text = Dictionary.Get("MeasurementInputDateLabel");
            _latestButton.Text = Dictionary.Get("ViewMeasurementDataLatestText");

            // With an abbreviation the title reads "DisplayName (Abbreviation)", otherwise just
            // the display name.
            if (!String.IsNullOrEmpty(_measurement.Abbreviation))
            {
                changeViewTitle.Text = String.Format("{0} ({1})", _measurement.DisplayName, _measurement.Abbreviation);
            }
            else
            {
                changeViewTitle.Text = _measurement.DisplayName;
            }

            overlayView.SetBackgroundColor(_primaryColor);

            _chartData1.SetTextColor(_primaryColorDark);
            _chartData2.SetTextColor(_primaryColorDark);
            _selectedMeasurementDate.SetTextColor(_primaryColorDark);
            _selectedMeasurementValue.SetTextColor(_primaryColorDark);

            // These casts need the views' backgrounds to be GradientDrawable; any other drawable
            // type throws InvalidCastException here.
            GradientDrawable arrowBackground = (GradientDrawable)arrow.Background;
            GradientDrawable closeBackground = (GradientDrawable)close.Background;
            int borderWidth = (int)Resources.GetDimension(Resource.Dimension.regular_margin_small);
            arrowBackground.SetStroke(borderWidth, _primaryColor);
            closeBackground.SetStroke(borderWidth, _primaryColor);

            Android.Support.V4.Graphics.Drawable.DrawableCompat.SetTint(icon.Drawable, _primaryColorDark);

            ChartHelper.StyleBaseChart(_chart);
            ChartHelper.StyleXAxis(Activity, _chart.XAxis, CHART_FONT_SIZE);
            ChartHelper.StyleLeftAxis(Activity, _chart.AxisLeft, CHART_FONT_SIZE);
            ChartHelper.RemoveRightAxis(_chart.AxisRight);

            // Touch stays on for dragging and selection, but every zoom path is off so the visible
            // width stays at the window size that the paging arithmetic assumes.
            _chart.SetTouchEnabled(true);
            _chart.SetScaleEnabled(false);
            _chart.DoubleTapToZoomEnabled = false;
            _chart.SetPinchZoom(false);
            _chart.SetOnChartValueSelectedListener(this);

            string noChartData = Dictionary.Get("MyDataChartNoData");
            _chart.SetNoDataText(noChartData);
            _chart.SetNoDataTextColor(Android.Graphics.Color.Black);

            CustomMarkerView customMarkerView = new CustomMarkerView(Activity, Resource.Layout.chart_marker, _primaryColorDark);
            _chart.Marker = customMarkerView;

            // Stays disabled until SetChartRange finds points after the window.
            _latestButton.Enabled = false;
            // Each chevron shifts the window by one point. SetChartRange disables a chevron at its
            // bound, so clicks keep _currentMin within 0 to Count minus window. These handlers
            // rely on UpdateChart having set _data.
            _prevChev.Click += (object sender, EventArgs e) =>
            {
                _currentMin--;
                SetChartRange();
            };
            _nextChev.Click += (object sender, EventArgs e) =>
            {
                _currentMin++;
                SetChartRange();
            };
            _latestButton.Click += (object sender, EventArgs e) =>
            {
                // Jumps to the last full window; for example, 25 points with a window of 10 gives
                // _currentMin 15, showing indices 15 to 24.
                _currentMin = _data.Count - _maxDataPoints;
                SetChartRange();
            };

            _chart.OnChartGestureListener = this;

            return v;
        }

        /// <summary>
        /// Needs OnCreateView to have run, because it writes to the bound views. An empty list
        /// clears the chart and leaves the paging state unchanged.
        /// </summary>
        public void UpdateChart(List<MeasurementDataModel> data)
        {
            _data = data;

            _chartData1.Text = _data.Count().ToString();

            if (_data.Any())
            {
                // The last result is the row with the latest Date, while the chart plots in list
                // order.
                _chartData2.Text = _data.OrderByDescending(a => a.Date).First().Value.ToString();
                ChartHelper.SetYAxisGranularity(_chart.AxisLeft, _measurement.MinimumValue, _measurement.MaximumValue, _measurement.IsStaticYAxis, _data.Min(a => a.Value), _data.Max(a => a.Value));
            }

            if (_data.Any())
            {
                // The formatter gets the dates in list order, so X index i is labelled with row
                // i's date.
                _chart.XAxis.ValueFormatter = new XAxisDateFormatter(_data.Select(a => a.Date).ToArray());

                // Create line
                List<Entry> chartData = new List<Entry>();
                int i = 0;
                foreach (var dataItem in _data)
                {
                    // X is the list position, not the date, so points are evenly spaced whatever
                    // the gaps between dates.
                    chartData.Add(new Entry(i, (float)dataItem.Value));
                    i++;
                }

                LineDataSet dataSet = new LineDataSet(chartData, "");
                ChartHelper.StyleDataSet(dataSet, Activity, _measurementGroup.Colour, 2, 6, 4);

                _chart.Data = new LineData(dataSet);

                _maxDataPoints = _data.Count > Constants.MaxGraphDataPoints ? Constants.MaxGraphDataPoints : _data.Count;

                // With n points the X axis spans n-1 units. A window of 10 points (indices 0 to 9)
                // therefore needs a visible range of 9. A single point gets range 1, and data that
                // fits in one window is shown whole.
                if (_data.Count == 1)
                {
                    // Set the X axis range to 1 (Which is this X axis is 1 point, so date/value)
                    _chart.SetVisibleXRangeMaximum(1);
                }
                else if (_data.Count > Constants.MaxGraphDataPoints)
                {
                    _chart.SetVisibleXRangeMaximum(_maxDataPoints - 1);
                }
                else
                {
                    _chart.FitScreen();
                }

                // With no deceleration the chart stops where the drag ends, so OnChartGestureEnd
                // reads the final position.
                _chart.DragDecelerationEnabled = false;
                
                // Starts at the newest full window, e.g. 25 points and a window of 10 give 15;
                // data that fits in one window starts at 0.
                if (_data.Count <= _maxDataPoints)
                {
                    _currentMin = 0;
                }
                else
                {
                    _currentMin = _data.Count - _maxDataPoints;
                }
                _chart.Invalidate();
                // The first display jumps straight to the window without animating.
                SetChartRange(true);
            }
            else
            {
                _chart.Clear();
                _chart.Invalidate();
            }
        }

        /// <summary>
        /// Next and Latest share one condition: enabled whenever points exist beyond the window's
        /// end.
        /// </summary>
        private void SetChartRange(bool dontAnimate = false)
        {
            _prevChev.Enabled = _currentMin > 0;
            _nextChev.Enabled = _currentMin + _maxDataPoints < _data.Count;
            _latestButton.Enabled = _currentMin + _maxDataPoints < _data.Count;
            
            if (dontAnimate)
            {
                _chart.MoveViewToX(_currentMin);
            }
            else
            {
                // Animates for 200 ms, then re-applies the position at 225 ms so the view ends
                // exactly on _currentMin. The posted lambda reads _currentMin when it runs, so a
                // change made in between wins.
                _chart.MoveViewToAnimated(_currentMin, 0, MikePhil.Charting.Components.YAxis.AxisDependency.Left, 200);
                _handler.PostDelayed(() =>
                {
                    _chart.MoveViewToX(_currentMin);
                }, 225);
            }

            // These are the window's first and last rows; for example, _currentMin 15 with a
            // window of 10 gives end index 15+10-1 = 24.
            MeasurementDataModel start = _data[_currentMin];
            MeasurementDataModel end = _data[_currentMin + _maxDataPoints - 1];
            
            // With a single point both are the same row, so only one date is shown instead of a
            // range.
            if (start == end)
            {
                _chartDate.Text = start.Date.ToString(_dateFormat);
            }
            else
            {
                _chartDate.Text = String.Format("{0} - {1}", start.Date.ToString(_dateFormat), end.Date.ToString(_dateFormat));
            }
            // The second date label always shows the same text as the first.
            _chartdateRange.Text = _chartDate.Text;
            _chart.Invalidate();
        }

        public void OnNothingSelected()
        {
            ClearSelectedMeasurement();
        }

        /// <summary>
        /// The entry's X is the list index that UpdateChart assigned, so casting it to int recovers
        /// the row for its date; the value shown is the entry's float Y.
        /// </summary>
        public void OnValueSelected(Entry e, Highlight h)
        {
            _selectedMeasurementOverlay.Visibility = ViewStates.Visible;
            _selectedMeasurementValue.Text = e.GetY().ToString();
            _selectedMeasurementDate.Text = _data[(int)e.GetX()].Date.ToString(_dateFormat);
        }

        /// <summary>
        /// Does nothing unless the overlay is showing; otherwise hides it and clears the chart's
        /// highlight. It is public, so callers outside the chart's callbacks can dismiss the
        /// selection.
        /// </summary>
        public void ClearSelectedMeasurement()
        {
            if (_selectedMeasurementOverlay.Visibility == ViewStates.Visible)
            {
                _selectedMeasurementOverlay.Visibility = ViewStates.Gone;
                _chart.HighlightValue(null);
            }
        }

        /// <summary>
        /// After a drag, fling or long press, this reads the data X at the content's left edge and
        /// rounds it to the nearest index, e.g. 7.6 becomes 8. It then clamps the index to between
        /// 0 and Count minus window, and SetChartRange snaps the view to it.
        /// </summary>
        public void OnChartGestureEnd(MotionEvent m, ChartTouchListener.ChartGesture gesture)
        {
            // User has scrolled the graph
            if (gesture == ChartTouchListener.ChartGesture.Drag || gesture == ChartTouchListener.ChartGesture.Fling || gesture == ChartTouchListener.ChartGesture.LongPress)
            {
                ViewPortHandler viewport = _chart.ViewPortHandler;
                MPPointD p = _chart.GetValuesByTouchPoint(viewport.ContentLeft(), viewport.ContentTop(), MikePhil.Charting.Components.YAxis.AxisDependency.Left);
                _currentMin = (int)Math.Round(p.X);
                if (_currentMin < 0) _currentMin = 0;
                if (_currentMin > _data.Count - _maxDataPoints) _currentMin = _data.Count - _maxDataPoints;

                SetChartRange();
            }
        }

        /// <summary>
        /// This and the following callbacks are empty; the gesture listener interface requires
        /// them.
        /// </summary>
        public void OnChartDoubleTapped(MotionEvent p0)
        {
        }

        public void OnChartFling(MotionEvent p0, MotionEvent p1, float p2, float p3)
        {
        }

        public void OnChartTranslate(MotionEvent m, float x, float y)
        {
        }

        public void OnChartGestureStart(MotionEvent p0, ChartTouchListener.ChartGesture p1)
        {
        }

        public void OnChartLongPressed(MotionEvent p0)
        {
        }

        public void OnChartScale(MotionEvent p0, float p1, float p2)
        {
        }

        public void OnChartSingleTapped(MotionEvent p0)
        {
        }
    }
}
