/*
 * Shows one row per measurement group, with the group's title, an icon tinted with the group
 * color, and a nested horizontal RecyclerView of that group's measurements. Each bind creates a
 * fresh horizontal layout manager and a new MyDataMeasurementAdapter from the group and its
 * measurement list. UpdateMeasurementGroupsData replaces the list and rebinds every row, which
 * also rebuilds every nested adapter.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.UI.ViewHolders.MyData;

namespace DallaVik.Droid.UI.Adapters.MyData
{
    public class MyDataMeasurementGroupsAdapter : RecyclerView.Adapter
    {
        private readonly Context _context;
        private List<MyDataMeasurementGroupModel> _measurementGroups;
        private IDictionaryItemService _dictionary;
        public MyDataMeasurementGroupsAdapter(Context context, IDictionaryItemService dictionary, List<MyDataMeasurementGroupModel> measurementGroups)
        {
            _context = context;
            _dictionary = dictionary;
            _measurementGroups = measurementGroups;
        }

        public override int ItemCount => _measurementGroups.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as MeasurementGroupViewHolder;
            var currentModel = _measurementGroups[position];

            viewHolder.TitleContainer.Visibility = ViewStates.Visible;
            viewHolder.Title.Text = currentModel.MeasurementGroup.DisplayName;
            Color color = Color.ParseColor(currentModel.MeasurementGroup.Colour);
            // Mutate gives this icon its own drawable state, so the tint does not spread to other
            // views that load the same drawable resource.
            viewHolder.Icon.Drawable.Mutate();
            DrawableCompat.SetTint(viewHolder.Icon.Drawable, (int) color);

            // A layout manager can serve only one RecyclerView, so each bind creates its own
            // rather than sharing one.
            var layoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Horizontal, false);

            var measurementAdapter =
                new MyDataMeasurementAdapter(_context, _dictionary, currentModel.MeasurementGroup, currentModel.Measurements);

            viewHolder.RecyclerView.SetLayoutManager(layoutManager);
            viewHolder.RecyclerView.SetAdapter(measurementAdapter);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(
                Resource.Layout.item_data_container, parent, false);
            return new MeasurementGroupViewHolder(itemView);
        }

        public void UpdateMeasurementGroupsData(List<MyDataMeasurementGroupModel> measurementGroups)
        {
            _measurementGroups = measurementGroups;
            NotifyDataSetChanged();
        }
    }
}
