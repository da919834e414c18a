/*
 * Shows a themed time picker dialog preset to the hour and minute of the given DateTime. It uses
 * the 24-hour clock, and the chosen time goes to the supplied listener. The tag is stored by the
 * constructor but is not read anywhere in this class.
 */
using Android.App;
using Android.OS;
using System;

namespace DallaVik.Droid.UI.Fragments.Pickers
{

    public class TimePickerFragment : DialogFragment
    {
        private readonly Android.Content.Context _context;
        private readonly DateTime _date;
        private readonly TimePickerDialog.IOnTimeSetListener _listener;
        private readonly string _tag;

        public TimePickerFragment(Android.Content.Context context, DateTime date, TimePickerDialog.IOnTimeSetListener listener, string tag = "")
        {
            _context = context;
            _date = date;
            _listener = listener;
            _tag = tag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var t = new TimePickerDialog(_context, Resource.Style.PickerDialogTheme, _listener, _date.Hour, _date.Minute, true);
            t.SetTitle("");
            t.RequestWindowFeature(1);
            return t;
        }
    }

}
