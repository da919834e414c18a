/*
 * Provides the row holders for the measurement lists: a month heading, a single reading, a chart
 * card, and a group row that carries its own horizontal list. Each constructor finds its child
 * views by id once, when the holder is created. Binding a reused holder then only sets values on
 * views that were already found. The group holder keeps its inner RecyclerView as a separate list,
 * and this class assigns it no adapter or layout manager.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MikePhil.Charting.Charts;

using RecyclerView = Android.Support.V7.Widget.RecyclerView;

namespace DallaVik.Droid.UI.ViewHolders.MyData
{
    /// <summary>
    /// ViewHolder for the month separator rows of the data and quote lists
    /// </summary>
    public class DataSeparatorViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; set; }

        public DataSeparatorViewHolder(View itemView) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_list_subheading);
        }
    }

    /// <summary>
    /// ViewHolder for one reading in the measurement history list
    /// </summary>
    public class MeasurementDataViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Starts false and nothing in this class changes it; it stays with the holder across every
        /// rebind of a reused row.
        /// </summary>
        public bool EventsBound { get; set; }

        public TextView Date { get; set; }
        public TextView Value { get; set; }
        public View Container { get; set; }

        public MeasurementDataViewHolder(View itemView, Context context) : base(itemView)
        {
            Date = itemView.FindViewById<TextView>(Resource.Id.tv_measurement_data_date);
            Value = itemView.FindViewById<TextView>(Resource.Id.tv_measurement_data_value);
            Container = itemView.FindViewById(Resource.Id.ll_measurement_data_container);
        }
    }

    /// <summary>
    /// ViewHolder for the measurement chart cards of the My Data tab
    /// </summary>
    public class MeasurementViewHolder : RecyclerView.ViewHolder
    {
        public bool EventsBound { get; set; }

        public View Container { get; set; }
        public TextView Title { get; set; }
        public TextView MeasurementGroupAbbreviation { get; set; }
        public TextView MeasurementAbbreviation { get; set; }
        /// <summary>
        /// The values and labels form two pairs: ChartDataData1 goes with ChartDataLabel1, and
        /// ChartDataData2 goes with ChartDataLabel2, matching the value_1/label_1 and
        /// value_2/label_2 ids.
        /// </summary>
        public TextView ChartDataData1 { get; set; }
        public TextView ChartDataData2 { get; set; }
        public TextView ChartDataLabel1 { get; set; }
        public TextView ChartDataLabel2 { get; set; }
        public TextView XAxisDateRange { get; set; }
        /// <summary>
        /// These views carry no text, so they are found with the non-generic FindViewById and typed
        /// only as View.
        /// </summary>
        public View ColorSeparator { get; set; }
        public View ColorUnderline { get; set; }
        /// <summary>
        /// LineChart comes from the MikePhil.Charting library; the holder only keeps the reference,
        /// and gives the chart no data or styling.
        /// </summary>
        public LineChart Chart { get; set; }

        public MeasurementViewHolder(View itemView, Context context) : base(itemView)
        {
            Container = itemView.FindViewById(Resource.Id.ll_measurements_container);
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_my_data_title);
            MeasurementGroupAbbreviation = itemView.FindViewById<TextView>(Resource.Id.tv_my_data_abbreviation);
            MeasurementAbbreviation = itemView.FindViewById<TextView>(Resource.Id.tv_my_data_subtitle);
            ChartDataData1 = itemView.FindViewById<TextView>(Resource.Id.tv_chart_data_value_1);
            ChartDataData2 = itemView.FindViewById<TextView>(Resource.Id.tv_chart_data_value_2);
            ChartDataLabel1 = itemView.FindViewById<TextView>(Resource.Id.tv_chart_data_label_1);
            ChartDataLabel2 = itemView.FindViewById<TextView>(Resource.Id.tv_chart_data_label_2);
            XAxisDateRange = itemView.FindViewById<TextView>(Resource.Id.tv_chart_xaxis_range);
            ColorSeparator = itemView.FindViewById(Resource.Id.v_color_seperator);
            ColorUnderline = itemView.FindViewById(Resource.Id.v_color_underline);
            Chart = itemView.FindViewById<LineChart>(Resource.Id.chart_measurement);
        }
    }

    /// <summary>
    /// ViewHolder for a measurement group with its horizontal list of measurement cards
    /// </summary>
    public class MeasurementGroupViewHolder : RecyclerView.ViewHolder
    {
        public View TitleContainer { get; set; }
        public TextView Title { get; set; }
        public ImageView Icon { get; set; }
        /// <summary>
        /// The property has the same name as the RecyclerView alias type, which C# allows; the
        /// declared type still resolves to the support-library RecyclerView.
        /// </summary>
        public RecyclerView RecyclerView { get; set; }

        public MeasurementGroupViewHolder(View itemView) : base(itemView)
        {
            TitleContainer = itemView.FindViewById(Resource.Id.ll_measurement_group_container);
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_measurement_group_title);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.iv_measurement_group_icon);
            // Looked up inside this row's own layout, so each group row has its own inner list
            // instance.
            RecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.rv_my_data_horizontal);
        }
    }
}
