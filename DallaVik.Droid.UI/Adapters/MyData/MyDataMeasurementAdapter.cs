/*
 * Binds horizontal cards, one per measurement in a single group. Each card shows the measurement's
 * title, the group's abbreviation badge tinted with the group color, the count of data points, the
 * latest value, and a line chart of the newest points with date labels. Tapping a card opens the
 * review screen for that measurement. The chart's x values are point indexes, and
 * XAxisDateFormatter turns them back into dates from the same ordered points.
 * MyDataMeasurementGroupsAdapter creates one instance for each group row.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVik.Droid.UI.Adapters.ChartSettings;
using DallaVik.Droid.UI.Helpers;
using DallaVik.Droid.UI.ViewHolders.MyData;
using MikePhil.Charting.Data;
using MikePhil.Charting.Interfaces.Datasets;

namespace DallaVik.Droid.UI.Adapters.MyData
{
    public class MyDataMeasurementAdapter : RecyclerView.Adapter
    {
        private readonly Context _context;
        private readonly IDictionaryItemService _dictionary;
        private MeasurementGroupModel _measurementGroup;
        private List<MyDataModel> _model;

        public MyDataMeasurementAdapter(Context context, IDictionaryItemService dictionary,
            MeasurementGroupModel measurementGroup, List<MyDataModel> measurements)
        {
            _measurementGroup = measurementGroup;
            _model = measurements;
            _context = context;
            _dictionary = dictionary;
        }

        public override int ItemCount => _model.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as MeasurementViewHolder;

            // A lone card gets full-width layout parameters with equal margins on all sides. With
            // more cards, the layout file's parameters stay in place.
            if (ItemCount == 1)
            {
                var parentLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                var parentMargin = (int) _context.Resources.GetDimension(Resource.Dimension.layout_margin);
                parentLayoutParams.LeftMargin = parentMargin;
                parentLayoutParams.BottomMargin = parentMargin;
                parentLayoutParams.TopMargin = parentMargin;
                parentLayoutParams.RightMargin = parentMargin;
                viewHolder.Container.LayoutParameters = parentLayoutParams;
            }

            var currentModel = _model[position];
            viewHolder.Title.Text = currentModel.Measurement.DisplayName;
            viewHolder.MeasurementGroupAbbreviation.Text =
                _measurementGroup.Abbreviation;
            var groupColor = Color.ParseColor(_measurementGroup.Colour);
            DrawableCompat.SetTint(viewHolder.MeasurementGroupAbbreviation.Background,
                (int) groupColor);
            // ColorHelper.DarkenColor gives two shades of the group color. The 0.6 shade is used
            // for the badge text; the 0.9 shade is used for the underline and the two data texts.
            var darkerColor = ColorHelper.DarkenColor((int) groupColor, 0.6f);
            viewHolder.MeasurementGroupAbbreviation.SetTextColor(darkerColor);

            var textColor = ColorHelper.DarkenColor((int) groupColor, 0.9f);

            viewHolder.ColorSeparator.SetBackgroundColor(groupColor);
            viewHolder.ColorUnderline.SetBackgroundColor(textColor);

            viewHolder.ChartDataData1.SetTextColor(textColor);
            viewHolder.ChartDataData2.SetTextColor(textColor);

            // Counts every data point, not only those shown in the chart.
            viewHolder.ChartDataData1.Text = currentModel.DataPoints.Count.ToString();
            if (currentModel.DataPoints.Any())
            {
                // The latest value is the one with the newest Date; it is set only when at least
                // one point exists.
                viewHolder.ChartDataData2.Text =
                    currentModel.DataPoints.OrderByDescending(a => a.Date).First().Value.ToString();
            }

            if (!string.IsNullOrEmpty(currentModel.Measurement.Abbreviation))
            {
                viewHolder.MeasurementAbbreviation.Text =
                    currentModel.Measurement.Abbreviation;
                viewHolder.MeasurementAbbreviation.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.MeasurementAbbreviation.Visibility = ViewStates.Gone;
            }

            // The labels and the click handler are set once per holder. At click time the handler
            // reads LayoutPosition, so the tap opens the measurement currently shown.
            if (!viewHolder.EventsBound)
            {
                viewHolder.ChartDataLabel1.Text = _dictionary.Get("MyDataNumberOfTests");
                viewHolder.ChartDataLabel2.Text = _dictionary.Get("MyDataLastResult");

                viewHolder.EventsBound = true;

                viewHolder.Container.Click += (sender, e) =>
                {
                    var intent = new Intent(_context, typeof(MyDataReviewActivity));
                    intent.PutExtra(EIntentExtra.MeasurementGroupId.ToString(),
                        _measurementGroup.Id);
                    intent.PutExtra(EIntentExtra.MeasurementId.ToString(),
                        _model[viewHolder.LayoutPosition].Measurement.Id);
                    _context.StartActivity(intent);
                };
            }

            // Keeps the newest points up to Constants.MaxGraphDataPoints, oldest first. For
            // example, 25 points with a limit of 10 skip the first 15. When there are fewer points
            // than the limit, the skip count is zero or negative and Skip keeps them all. The
            // query is deferred, so it is sorted again each time it is enumerated below.
            var dataPoints = currentModel.DataPoints.OrderBy(a => a.Date)
                .Skip(currentModel.DataPoints.Count - Constants.MaxGraphDataPoints)
                .Take(Constants.MaxGraphDataPoints);

            var dateFormat = _context.Resources.GetString(Resource.String.provider_date_format);

            if (currentModel.DataPoints.Any())
            {
                // One point shows a single date; more points show "first - last".
                viewHolder.XAxisDateRange.Text = dataPoints.Count() == 1
                    ? dataPoints.First().Date.ToString(dateFormat)
                    : string.Format("{0} - {1}", dataPoints.First().Date.ToString(dateFormat),
                        dataPoints.Last().Date.ToString(dateFormat));
            }

            var entries = new List<Entry>();

            // X values are 0, 1, 2 and so on, in the same order as the date array given to
            // XAxisDateFormatter, so index i is labelled with point i's date.
            var i = 0;
            foreach (var point in dataPoints)
            {
                entries.Add(new Entry(i, (float) point.Value));
                i++;
            }

            var dataSet = new LineDataSet(entries, "");

            ChartHelper.StyleBaseChart(viewHolder.Chart);
            ChartHelper.StyleDataSet(dataSet, _context, _measurementGroup.Colour,
                2,
                4,
                3);
            var lineData = new LineData(new ILineDataSet[] {dataSet});

            viewHolder.Chart.Data = lineData;
            ChartHelper.StyleXAxis(_context, viewHolder.Chart.XAxis,
                9f);

            // A new formatter is built on each bind, because the dates depend on this card's
            // points.
            viewHolder.Chart.XAxis.ValueFormatter = new XAxisDateFormatter(dataPoints.Select(a => a.Date).ToArray());
            ChartHelper.StyleLeftAxis(_context, viewHolder.Chart.AxisLeft,
                9f);
            ChartHelper.RemoveRightAxis(viewHolder.Chart.AxisRight);

            if (currentModel.DataPoints.Any())
            {
                // Y-axis granularity uses the measurement's configured minimum, maximum and static
                // flag, together with the smallest and largest values over all points, not only
                // the charted ones.
                ChartHelper.SetYAxisGranularity(
                    viewHolder.Chart.AxisLeft, _model[position].Measurement.MinimumValue,
                    _model[position].Measurement.MaximumValue,
                    _model[position].Measurement.IsStaticYAxis, _model[position].DataPoints.Min(a => a.Value),
                    _model[position].DataPoints.Max(a => a.Value));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(
                Resource.Layout.item_data_measurement, parent, false);
            return new MeasurementViewHolder(itemView, _context);
        }
    }
}
