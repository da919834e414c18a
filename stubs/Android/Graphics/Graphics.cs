// Android device stand-in: Android.Graphics (Color, Paint, Canvas, Rect, Typeface, Bitmap...); drawing is recorded nowhere (headless).
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb) { _argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { _argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff); }

        public byte A => (byte)(_argb >> 24 & 0xff);
        public byte R => (byte)(_argb >> 16 & 0xff);
        public byte G => (byte)(_argb >> 8 & 0xff);
        public byte B => (byte)(_argb & 0xff);

        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
        public static int GetAlphaComponent(int color) => color >> 24 & 0xff;
        public static int GetRedComponent(int color) => color >> 16 & 0xff;
        public static int GetGreenComponent(int color) => color >> 8 & 0xff;
        public static int GetBlueComponent(int color) => color & 0xff;

        static readonly System.Collections.Generic.Dictionary<string, uint> Named = new System.Collections.Generic.Dictionary<string, uint>
        {
            ["black"] = 0xff000000, ["darkgray"] = 0xff444444, ["gray"] = 0xff888888, ["lightgray"] = 0xffcccccc,
            ["white"] = 0xffffffff, ["red"] = 0xffff0000, ["green"] = 0xff00ff00, ["blue"] = 0xff0000ff,
            ["yellow"] = 0xffffff00, ["cyan"] = 0xff00ffff, ["magenta"] = 0xffff00ff, ["aqua"] = 0xff00ffff,
            ["fuchsia"] = 0xffff00ff, ["darkgrey"] = 0xff444444, ["grey"] = 0xff888888, ["lightgrey"] = 0xffcccccc,
            ["lime"] = 0xff00ff00, ["maroon"] = 0xff800000, ["navy"] = 0xff000080, ["olive"] = 0xff808000,
            ["purple"] = 0xff800080, ["silver"] = 0xffc0c0c0, ["teal"] = 0xff008080, ["transparent"] = 0,
        };

        // #RRGGBB or #AARRGGBB, or a colour name; else IllegalArgumentException, as on Android
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#"))
            {
                var hex = colorString.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                    return new Color(unchecked((int)(hex.Length == 6 ? v | 0xff000000 : v)));
            }
            else if (colorString != null && Named.TryGetValue(colorString.ToLowerInvariant(), out var named))
            {
                return new Color(unchecked((int)named));
            }
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public static implicit operator int(Color c) => c._argb;
        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }

    public class ColorFilter : Java.Lang.Object { }
    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Darken, Lighten, Multiply, Screen, Add, Overlay }
    }

    public class Xfermode : Java.Lang.Object { }
    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode) { Mode = mode; }
        public PorterDuff.Mode Mode { get; }
    }

    public class PathEffect : Java.Lang.Object { }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4 }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface : Java.Lang.Object
    {
        public string Source { get; private set; }
        public static Typeface Default { get; } = new Typeface { Source = "default" };
        /// <summary>
        /// The asset manager is unused and no file is read, so a missing font still gives a
        /// Typeface in this stub, whereas Android's createFromAsset throws.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface { Source = path };
        public override string ToString() => Source;
    }

    // Text measuring uses a fixed advance (0.5 em per char) and height (1 em), enough for layout sums that nobody sees.
    public class Paint : Java.Lang.Object
    {
        public enum Align { Left, Center, Right }
        public enum Style { Fill, Stroke, FillAndStroke }

        public class FontMetrics : Java.Lang.Object
        {
            public float Ascent, Descent, Top, Bottom, Leading;
        }

        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }

        public PaintFlags Flags { get; set; }
        public Color Color { get; set; } = Color.Black;
        public Align TextAlign { get; set; } = Align.Left;
        public float StrokeWidth { get; set; }
        public float TextSize { get; set; } = 12f;
        public Typeface Typeface { get; private set; }
        public Xfermode Xfermode { get; private set; }
        public PathEffect PathEffect { get; private set; }

        public PathEffect SetPathEffect(PathEffect effect) { PathEffect = effect; return effect; }
        public Typeface SetTypeface(Typeface typeface) { Typeface = typeface; return typeface; }
        public Xfermode SetXfermode(Xfermode xfermode) { Xfermode = xfermode; return xfermode; }
        /// <summary>
        /// The style argument is dropped and nothing keeps it, unlike Android's Paint, which stores
        /// the style and uses it when drawing.
        /// </summary>
        public void SetStyle(Style style) { }

        public float GetFontMetrics(FontMetrics metrics)
        {
            if (metrics != null)
            {
                metrics.Ascent = metrics.Top = -0.8f * TextSize;
                metrics.Descent = metrics.Bottom = 0.2f * TextSize;
                metrics.Leading = 0;
            }
            return TextSize;
        }

        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.5f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, (int)(-0.8f * TextSize), (int)Math.Round((end - start) * TextSize * 0.5f), (int)(0.2f * TextSize));
        }
    }

    public sealed class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left, Top, Right, Bottom;
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
    }

    // Headless canvas: there is no surface, so drawing calls are accepted and dropped.
    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }
        public void DrawText(string text, float x, float y, Paint paint) { }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        public Bitmap(string source) { Source = source; }
        public string Source { get; }
        public override string ToString() => Source;
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) =>
            new Bitmap("@" + res.GetResourceTypeName(id) + "/" + res.GetResourceEntryName(id));
    }
}
