/*
 * Loads a typeface from the app's assets, adding the fonts folder in front of the file name.
 */
using Android.Content;
using Android.Graphics;

namespace DallaVik.Droid.UI.Helpers
{
    public static class FontHelper
    {
        public const string ROOT = "fonts/";
        public const string SIMPLE_LINE_ICONS = "simple-line-icons.ttf";


        public static Typeface GetTypeface(Context context, string font)
        {
            // For example, SIMPLE_LINE_ICONS loads "fonts/simple-line-icons.ttf".
            return Typeface.CreateFromAsset(context.Assets, ROOT + font);
        }
    }
}
