/*
 * Builds a language-country culture tag from the default Java locale, e.g. "en" and "GB" give
 * "en-GB".
 */
using Java.Util;

namespace DallaVik.Droid.App.Helpers
{
    public static class LanguageHelper
    {
        public static string GetCurrentCulture()
        {
            return string.Format("{0}-{1}", Locale.Default.Language, Locale.Default.Country);
        }
    }
}
