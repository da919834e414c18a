/*
 * Turns chart x values, which are indexes into a date array, into day/month labels.
 */
using System;
using MikePhil.Charting.Components;
using MikePhil.Charting.Formatter;
using Object = Java.Lang.Object;

namespace DallaVik.Droid.UI.Adapters.ChartSettings
{
    public class XAxisDateFormatter : Object, IAxisValueFormatter
    {
        private readonly DateTime[] _dates;

        public XAxisDateFormatter(DateTime[] dates)
        {
            _dates = dates;
        }

        public string GetFormattedValue(float value, AxisBase axis)
        {
            // Only whole indexes within the array get a label. With five dates, 2 shows the third
            // date, while 2.5 or 7 returns an empty string.
            if (Math.Abs(value % 1) < Double.Epsilon && value >= 0 && value < _dates.Length)
            {
                var date = _dates[(int) value];
                return date.ToString("dd/MM");
            }

            return "";
        }
    }
}
