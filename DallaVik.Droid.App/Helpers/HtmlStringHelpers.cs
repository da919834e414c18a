/*
 * Parses an HTML string into styled text on both old and new Android versions.
 */
using Android.OS;
using Android.Text;

namespace DallaVik.Droid.App.Helpers
{
    public static class HtmlStringHelpers
    {

        public static ISpanned FromHtml(string text)
        {
            // From API 24 (N) the one-argument overload is deprecated; legacy mode keeps the older
            // parsing behavior.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                return Html.FromHtml(text, FromHtmlOptions.ModeLegacy);
            else
                return Html.FromHtml(text);
        }
    }
}
