using Android.OS;
using Android.Text;

namespace DallaVik.Droid.App.Helpers
{
    public static class HtmlStringHelpers
    {

        public static ISpanned FromHtml(string text)
        {
            if ((int)Build.VERSION.SdkInt >= 24)
                return Html.FromHtml(text, FromHtmlOptions.ModeLegacy);
            else
                return Html.FromHtml(text);
        }
    }
}
