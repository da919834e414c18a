/*
 * Shows a themed date picker dialog that starts at a given date and limits selection to one side
 * of MaxDate. It limits the past direction by the latest allowed date and the other direction by
 * the earliest, and it reports the chosen date to the supplied listener.
 */
using Android.App;
using Android.OS;
using System;

namespace DallaVik.Droid.UI.Fragments.Pickers
{
    public class DatePickerFragment : DialogFragment
    {
        private readonly Android.Content.Context _context;
        private readonly DateTime _date;
        private readonly DatePickerDialog.IOnDateSetListener _listener;
        private readonly string _tag;
        private Enums.EDatePickerType _datePickerType;

        /// <summary>
        /// Set when the fragment is created, and it can be changed before the dialog is shown. It
        /// serves as the upper limit for Past pickers and the lower limit for every other type.
        /// </summary>
        public DateTime MaxDate = DateTime.Now;

        public DatePickerFragment(Android.Content.Context context, DateTime date, DatePickerDialog.IOnDateSetListener listener, Enums.EDatePickerType datePickerType, string tag = "")
        {
            _context = context;
            _date = date;
            _listener = listener;
            _tag = tag;
            _datePickerType = datePickerType;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Android date pickers use zero-based months, so the month is lowered by one; for
            // example, 15 March is passed as year, 2, 15.
            var v = new DatePickerDialog(_context, Resource.Style.PickerDialogTheme, _listener, _date.Year, _date.Month - 1, _date.Day);

            // The platform limits are in milliseconds since the Unix epoch. Subtracting the epoch
            // converted to local time from the local MaxDate gives that count.
            var origin = new DateTime(1970, 1, 1).ToLocalTime();
            if (_datePickerType == Enums.EDatePickerType.Past)
                v.DatePicker.MaxDate = (long)(MaxDate - origin).TotalMilliseconds;
            else
                v.DatePicker.MinDate = (long)(MaxDate - origin).TotalMilliseconds;

            // Stores _tag on the picker under this resource id, so code holding the picker can
            // read it back with the same key.
            v.DatePicker.SetTag(Resource.Id.any_dialog_medicationDate, _tag);
            v.SetTitle("");
            v.RequestWindowFeature(1);

            return v;
        }
    }
}
