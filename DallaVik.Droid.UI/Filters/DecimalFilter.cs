using Android.Text;
using Java.Lang;

namespace DallaVik.Droid.UI.Filters
{
    /// <summary>
    /// Limits an input to the given number of digits after the decimal point
    /// </summary>
    public class DecimalFilter : Object, IInputFilter
    {
        private readonly int _decimalPlaces;

        public DecimalFilter(int decimalPlaces)
        {
            _decimalPlaces = decimalPlaces;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var current = dest.ToString();
            var result = current.Substring(0, dstart) + source.ToString().Substring(start, end - start) + current.Substring(dend);

            var separatorIndex = result.IndexOfAny(new[] { '.', ',' });
            if (separatorIndex >= 0 && result.Length - separatorIndex - 1 > _decimalPlaces)
            {
                // Returning an empty text rejects the change
                return new String(string.Empty);
            }

            // Null keeps the change as typed
            return null;
        }
    }
}
