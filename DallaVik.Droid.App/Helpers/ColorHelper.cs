/*
 * Darkens a packed ARGB color by scaling its red, green and blue channels by a factor while
 * keeping alpha unchanged.
 */
using Android.Graphics;
using System;

namespace DallaVik.Droid.App.Helpers
{
    public static class ColorHelper
    {
        public static Color DarkenColor(Int32 color, float factor)
        {
            var a = Color.GetAlphaComponent(color);
            // Each scaled channel is rounded: red 200 with factor 0.8 gives 160; a factor above 1
            // can pass 255, which the clamps below cap.
            var r = (int)Math.Round(Color.GetRedComponent(color) * factor);
            var g = (int)Math.Round(Color.GetGreenComponent(color) * factor);
            var b = (int)Math.Round(Color.GetBlueComponent(color) * factor);

            return Color.Argb(a,
                    Math.Min(r, 255),
                    Math.Min(g, 255),
                    Math.Min(b, 255));
        }
    }
}
