/*
 * Adapter for a list of one measurement's entries, mixing month header rows and data rows. Each
 * model's ViewType decides the row kind. Data rows show the date, with a today marker when it
 * applies, and the value. Tapping a data row opens either the measurement edit screen or a
 * questionnaire screen, depending on the questionnaire type. Through ISwipeableAdapter it hands
 * SwipeToDeleteCallback a snapshot of its rows. DeleteData removes a row, drops its month header
 * too when that header would be left with no rows, and then marks the record deleted through the
 * measurement service.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Data.Enum;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.Business.Enums;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVik.Droid.UI.Activities.QOL;
using DallaVik.Droid.UI.Helpers;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.ViewHolders.MyData;

namespace DallaVik.Droid.UI.Adapters.MyData
{
    public class MyDataListAdapter : RecyclerView.Adapter, ISwipeableAdapter
    {
        private readonly IDictionaryItemService _dictionary;
        private readonly Context _context;
        private readonly string _dateMonthFormat;
        private readonly string _dateFormat;
        private readonly int _measurementGroupId;
        private readonly EQuestionnaireType? _questionnaireType;
        private IMeasurementService _measurementService;
        /// <summary>
        /// The list is held by reference, so DeleteData's removals also change the list the caller
        /// passed in or set.
        /// </summary>
        public List<MeasurementDataModel> _model { get; set; }

        public MyDataListAdapter(Context context, EQuestionnaireType? questionnaireType, IDictionaryItemService dictionary,
            IMeasurementService measurementService, int measurementGroupId,
            List<MeasurementDataModel> measurementData)
        {
            _dictionary = dictionary;
            _measurementService = measurementService;
            _measurementGroupId = measurementGroupId;
            _model = measurementData;
            _context = context;
            _questionnaireType = questionnaireType;
            _dateMonthFormat = _context.Resources.GetString(Resource.String.NORRALINMonth_dateFormat);
            _dateFormat = _context.Resources.GetString(Resource.String.provider_date_format);
        }

        public void Refresh(List<MeasurementDataModel> measurementData)
        {
            _model = measurementData;
            NotifyDataSetChanged();
        }

        public override int GetItemViewType(int position)
        {
            // The enum value cast to int is the view type that OnCreateViewHolder and
            // OnBindViewHolder test against.
            return (int) _model[position].ViewType;
        }

        public override int ItemCount => _model.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var currentModel = _model[position];
            if (holder.ItemViewType == (int) EDataListViewType.Data)
            {
                var vh = holder as MeasurementDataViewHolder;

                vh.Date.Text = currentModel.Date.ToString(_dateFormat);
                // Only the date part is compared with the device's current local date.
                if (currentModel.Date.Date == System.DateTime.Now.Date)
                {
                    vh.Date.Text =
                        currentModel.Date.ToString(_dateFormat) + " " +
                        _dictionary.Get("MeasurementReviewTodayText");
                }
                else
                {
                    vh.Date.Text = currentModel.Date.ToString(_dateFormat);
                }

                vh.Value.Text = currentModel.Value.ToString();

                // Recycled holders keep their click handler, so it is attached once per holder. At
                // click time it reads vh.LayoutPosition, so it acts on the row the holder
                // currently shows, not the row it was first bound to.
                if (!vh.EventsBound)
                {
                    vh.EventsBound = true;
                    vh.Container.Click += (sender, e) =>
                    {
                        // A null questionnaire type means a plain measurement, which opens in edit
                        // mode. Qol and Hlq both pass the row's Id under the QolAnswerSetId key.
                        // Any other type does nothing.
                        if (_questionnaireType == null)
                        {
                            Intent intent = new Intent(_context, typeof(MyDataAddActivity));
                            intent.PutExtra(EIntentExtra.MeasurementGroupId.ToString(), _measurementGroupId);
                            intent.PutExtra(EIntentExtra.MeasurementId.ToString(), _model[vh.LayoutPosition].MeasurementId);
                            intent.PutExtra(EIntentExtra.MeasurementDate.ToString(), _model[vh.LayoutPosition].Date.Ticks);
                            intent.PutExtra(EIntentExtra.MeasurementIsEditing.ToString(), true);
                            _context.StartActivity(intent);
                        }
                        else if (_questionnaireType == EQuestionnaireType.Qol)
                        {
                            var intent = new Intent(_context, typeof(TakeQolActivity));
                            intent.PutExtra(EIntentExtra.QolAnswerSetId.ToString(), _model[vh.LayoutPosition].Id);
                            _context.StartActivity(intent);
                        }
                        else if (_questionnaireType == EQuestionnaireType.Hlq)
                        {
                            var intent = new Intent(_context, typeof(TakeHlqActivity));
                            intent.PutExtra(EIntentExtra.QolAnswerSetId.ToString(), _model[vh.LayoutPosition].Id);
                            _context.StartActivity(intent);
                        }
                    };
                }
            }
            else
            {
                // Every non-Data row is treated as a month separator.
                var vh = holder as DataSeparatorViewHolder;
                vh.Title.Text = currentModel.Date.ToString(_dateMonthFormat);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Header rows inflate the separator layout; every other view type gets the data row
            // layout.
            if (viewType == (int) EDataListViewType.Header)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(
                    Resource.Layout.item_data_seperator, parent, false);

                return new DataSeparatorViewHolder(itemView);
            }

            View itemView1 = LayoutInflater.From(parent.Context).Inflate(
                Resource.Layout.item_data_results, parent, false);
            return new MeasurementDataViewHolder(itemView1, _context);
        }

        public void DeleteData(int position, int id)
        {
            // Checks the row above and the row below the one being deleted. For example, in
            // [Header, Data, Header, Data], deleting position 1 finds a header above and a header
            // below, so positions 1 and 0 are removed and [Header, Data] remains. In [Header,
            // Data, Data], deleting position 2 finds data above, so only that row goes.
            var currentModel = _model[position - 1];
            MeasurementDataModel nextModel = null;

            if (_model.Count > position + 1)
            {
                nextModel = _model[position + 1];
            }

            if (currentModel.ViewType == EDataListViewType.Header &&
                (nextModel == null || nextModel.ViewType == EDataListViewType.Header))
            {
                // The data row is removed before its header, so position - 1 still points to the
                // header.
                _model.RemoveAt(position);
                _model.RemoveAt(position - 1);
                NotifyItemRangeRemoved(position - 1, 2);
            }
            else
            {
                _model.RemoveAt(position);
                NotifyItemRemoved(position);
            }

            // The record is marked deleted in the service only after the list and the view have
            // been updated.
            _measurementService.SetIsDeleted(id);
        }

        public void Reset(int position)
        {
            NotifyDataSetChanged();
        }

        public List<ISwipeToDelete> GetModel()
        {
            // Each call builds a new list, so callers get a snapshot that later removals do not
            // change.
            return _model.ToList<ISwipeToDelete>();
        }
    }
}
