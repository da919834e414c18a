/*
 * Feeds a RecyclerView from one flat list that mixes month header rows and appointment rows, using
 * each model's ViewType as the row type. Header rows show the month of their date, and appointment
 * rows open AddAppointmentActivity for that appointment. DeleteData supports swipe-to-delete: it
 * removes the row, also removes the month header when that header is left empty, and then marks
 * the appointment deleted in IAppointmentsService. Refresh swaps in a new list, and Reset redraws
 * the current one.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Appointments;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.Business.Enums;
using DallaVik.Droid.UI.Activities.Appointments;
using DallaVik.Droid.UI.Adapters.MyData;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.ViewHolders.Appointments;
using DallaVik.Droid.UI.ViewHolders.MyData;

namespace DallaVik.Droid.UI.Adapters.Appointments
{
    public class AppointmentAdapter : RecyclerView.Adapter, ISwipeableAdapter
    {
        /// <summary>
        /// Full month name followed by a four-digit year; used for header rows.
        /// </summary>
        private const string MonthFormat = "MMMM yyyy";

        private readonly Activity _context;
        private readonly IAppointmentsService _appointmentsService;
        private readonly string _dateFormat;

        private List<AppointmentModel> _appointments;

        public AppointmentAdapter(Activity context, IDictionaryItemService dictionary, IAppointmentsService appointmentsService, List<AppointmentModel> appointments)
        {
            _context = context;
            _appointmentsService = appointmentsService;
            _appointments = appointments;
            // The format string is read once from resources and applied to every appointment date.
            _dateFormat = _context.Resources.GetString(Resource.String.dateFormatDashboardAppointments);
        }

        public override int ItemCount => _appointments.Count;

        public override int GetItemViewType(int position)
        {
            return (int)_appointments[position].ViewType;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var model = _appointments[position];
            // Checks the holder's type rather than the model's, so each row is bound as the kind
            // of view it was created as.
            if (holder.ItemViewType == (int)EDataListViewType.Header)
            {
                var separator = holder as DataSeparatorViewHolder;
                separator.Title.Text = model.AppointmentDate.ToString(MonthFormat);
                return;
            }

            var vh = holder as AppointmentViewHolder;
            vh.Type.Text = model.AppointmentType;
            vh.Location.Text = model.AppointmentLocation;
            vh.Date.Text = model.AppointmentDate.ToString(_dateFormat);

            // Holders are recycled, so the click handler is attached only once per holder. It
            // reads LayoutPosition at click time so that it opens the row currently shown, not the
            // one bound first.
            if (!vh.EventsBound)
            {
                vh.EventsBound = true;
                vh.Container.Click += (sender, e) =>
                {
                    var intent = new Intent(_context, typeof(AddAppointmentActivity));
                    intent.PutExtra(EIntentExtra.AppointmentId.ToString(), _appointments[vh.LayoutPosition].Id);
                    _context.StartActivity(intent);
                };
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == (int)EDataListViewType.Header)
            {
                var headerView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fragment_appointment_list_header, parent, false);
                return new DataSeparatorViewHolder(headerView);
            }

            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.card_appointment, parent, false);
            return new AppointmentViewHolder(itemView);
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so DeleteData later removes items
        /// from that same list.
        /// </summary>
        public void Refresh(List<AppointmentModel> appointments)
        {
            _appointments = appointments;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Redraws every row without changing the data, for example to restore a row that was
        /// swiped but not deleted.
        /// </summary>
        public void Reset()
        {
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Reads position - 1, so position must be at least 1; an appointment row always comes
        /// after a header. For example, in [H, A, H, B], deleting B at 3 finds H before it and
        /// nothing after it, so both rows go. In [H, A, C], deleting A at 1 finds C next, so only A
        /// goes.
        /// </summary>
        public void DeleteData(int position, int id)
        {
            var previousModel = _appointments[position - 1];
            AppointmentModel nextModel = null;

            if (_appointments.Count > position + 1)
            {
                nextModel = _appointments[position + 1];
            }

            // Remove the month heading too when this was its only appointment
            if (previousModel.ViewType == EDataListViewType.Header &&
                (nextModel == null || nextModel.ViewType == EDataListViewType.Header))
            {
                // The appointment row is removed first, so index position - 1 still points at its
                // header. The range notice then starts at the header and covers two rows.
                _appointments.RemoveAt(position);
                _appointments.RemoveAt(position - 1);
                NotifyItemRangeRemoved(position - 1, 2);
            }
            else
            {
                _appointments.RemoveAt(position);
                NotifyItemRemoved(position);
            }

            // The service is told only after the list and the view are updated, and it is given
            // the appointment id, not the row position.
            _appointmentsService.SetIsDeleted(id);
        }

        public List<ISwipeToDelete> GetModel()
        {
            // Builds a new list of the same items, typed as ISwipeToDelete, for the swipe
            // handling.
            return _appointments.ToList<ISwipeToDelete>();
        }
    }
}
