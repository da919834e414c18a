/*
 * Holds the child views of the appointment and account link rows so that an adapter can fill them
 * without searching the layout on every bind. Each constructor looks up its views once by resource
 * id in the inflated row. The adapter then reads and writes those views through the public
 * properties. If an id is not in the row, that property is left null.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using RecyclerView = Android.Support.V7.Widget.RecyclerView;

namespace DallaVik.Droid.UI.ViewHolders.Appointments
{
    /// <summary>
    /// ViewHolder for an account link row on the manage links screen
    /// </summary>
    public class AccountLinkViewHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public TextView Email { get; set; }
        public View Border { get; set; }

        public AccountLinkViewHolder(View itemView, Context context) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.tv_account_name);
            Email = itemView.FindViewById<TextView>(Resource.Id.tv_account_email);
            Border = itemView.FindViewById(Resource.Id.v_account_link_border);
        }
    }

    /// <summary>
    /// ViewHolder for an appointment card on the appointments tab
    /// </summary>
    public class AppointmentViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Starts false and is not changed by this class; because it lives on the holder, its value
        /// carries over each time the holder is reused for another row.
        /// </summary>
        public bool EventsBound { get; set; }

        public TextView Type { get; set; }
        public TextView Location { get; set; }
        public TextView Date { get; set; }
        public View Container { get; set; }

        public AppointmentViewHolder(View itemView) : base(itemView)
        {
            Type = itemView.FindViewById<TextView>(Resource.Id.tv_appointment_type);
            Location = itemView.FindViewById<TextView>(Resource.Id.tv_appointment_location);
            Date = itemView.FindViewById<TextView>(Resource.Id.tv_appointment_date);
            Container = itemView.FindViewById(Resource.Id.ll_appointment_container);
        }
    }
}
