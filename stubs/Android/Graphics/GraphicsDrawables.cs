// Android device stand-in: Android.Graphics.Drawables, DrawableCompat and ResourcesCompat; drawables are built from the app's Resources/ XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        protected int intrinsicWidth = -1, intrinsicHeight = -1;

        // What this drawable was made from: "@drawable/name", a colour, or the URL an image loader put in.
        public string DeviceSource { get; set; }
        public Rect Bounds { get; } = new Rect();
        public int? TintColor { get; private set; }
        public ColorStateList TintList { get; private set; }
        public ColorFilter ColorFilter { get; protected set; }
        public virtual int Alpha { get; set; } = 255;

        public virtual int IntrinsicWidth => intrinsicWidth;
        public virtual int IntrinsicHeight => intrinsicHeight;
        public abstract int Opacity { get; }

        public abstract void Draw(Canvas canvas);
        public abstract void SetAlpha(int alpha);
        public abstract void SetColorFilter(ColorFilter colorFilter);

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));
        public virtual Drawable Mutate() => this;
        public virtual void SetTint(int tint) { TintColor = tint; TintList = null; }
        public virtual void SetTintList(ColorStateList tint) { TintList = tint; TintColor = null; }
        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);

        public override string ToString() => DeviceSource ?? GetType().Name;

        // "@drawable/x", "@mipmap/x", "@color/x", "@android:color/x" or "#rrggbb"; null for an empty or unknown value.
        public static Drawable CreateFromRaw(Resources res, string raw)
        {
            if (string.IsNullOrEmpty(raw) || raw == "@null")
                return null;
            if (raw.StartsWith("#"))
                return new ColorDrawable(new Color(res.ResolveColor(raw))) { DeviceSource = raw };
            if (!raw.StartsWith("@"))
                return null;
            var body = raw.Substring(1).Replace("+", "");
            var slash = body.IndexOf('/');
            if (slash < 0)
                return null;
            var type = body.Substring(0, slash);
            var colon = type.IndexOf(':');
            if (colon >= 0)
                type = type.Substring(colon + 1);
            if (type == "color")
                return new ColorDrawable(new Color(res.ResolveColor(raw))) { DeviceSource = raw };
            return Load(res, type, body.Substring(slash + 1));
        }

        internal static Drawable Load(Resources res, string type, string name)
        {
            Drawable d;
            if (type == "color")
            {
                d = new ColorDrawable(new Color(res.ResolveColor("@color/" + name)));
            }
            else
            {
                var xml = res.ReadXml(type, name);
                d = xml != null ? FromXml(res, xml) : new BitmapDrawable();
            }
            d.DeviceSource = "@" + type + "/" + name;
            return d;
        }

        static string Attr(XElement e, string name) =>
            e?.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        static int Dimension(Resources res, XElement e, string name, int def)
        {
            var raw = Attr(e, name);
            return raw == null ? def : (int)Math.Round(res.ResolveDimension(raw));
        }

        static Drawable FromXml(Resources res, XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "shape":
                    return GradientDrawable.FromShape(res, e);
                case "layer-list":
                    var items = e.Elements().Where(i => i.Name.LocalName == "item").ToList();
                    var layers = new LayerDrawable(items.Select(i => ItemDrawable(res, i) ?? new ColorDrawable()).ToArray());
                    for (var i = 0; i < items.Count; i++)
                    {
                        var id = Attr(items[i], "id");
                        if (id != null)
                            layers.SetId(i, res.ResolveId(id));
                    }
                    return layers;
                case "selector":
                case "ripple":
                case "inset":
                    // the stateless item stands for the whole (no states are pressed headless)
                    var inner = e.Elements().Where(i => i.Name.LocalName == "item" && Attr(i, "id") != "@android:id/mask").ToList();
                    var plain = inner.LastOrDefault(i => !i.Attributes().Any(a => a.Name.LocalName.StartsWith("state_"))) ?? inner.FirstOrDefault();
                    return ItemDrawable(res, plain) ?? CreateFromRaw(res, Attr(e, "drawable")) ?? new BitmapDrawable();
                case "color":
                    return new ColorDrawable(new Color(res.ResolveColor(Attr(e, "color"))));
                default:
                    return new BitmapDrawable
                    {
                        intrinsicWidth = Dimension(res, e, "width", -1),
                        intrinsicHeight = Dimension(res, e, "height", -1)
                    };
            }
        }

        static Drawable ItemDrawable(Resources res, XElement item)
        {
            if (item == null)
                return null;
            var raw = Attr(item, "drawable");
            if (raw != null)
                return CreateFromRaw(res, raw);
            var child = item.Elements().FirstOrDefault();
            return child != null ? FromXml(res, child) : null;
        }

        internal static int Dim(Resources res, XElement e, string name, int def) => Dimension(res, e, name, def);
        internal static string AttrOf(XElement e, string name) => Attr(e, name);
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; set; }
        public override int Opacity => Color.A == 255 ? -1 : Color.A == 0 ? -2 : -3;
        public override void Draw(Canvas canvas) { }
        /// <summary>
        /// Alpha is kept apart from Color, so Opacity reads only the colour's own alpha; Android's
        /// ColorDrawable instead scales its colour by the set alpha and reports opacity from that.
        /// </summary>
        public override void SetAlpha(int alpha) { Alpha = alpha; }
        public override void SetColorFilter(ColorFilter colorFilter) { ColorFilter = colorFilter; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        /// <summary>
        /// For a drawable made from a Bitmap, IntrinsicWidth and IntrinsicHeight stay -1 in this
        /// stub, whereas Android's BitmapDrawable reports the bitmap's size.
        /// </summary>
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; DeviceSource = bitmap?.Source; }

        public Bitmap Bitmap { get; }
        public override int Opacity => -3;
        public override void Draw(Canvas canvas) { }
        public override void SetAlpha(int alpha) { Alpha = alpha; }
        public override void SetColorFilter(ColorFilter colorFilter) { ColorFilter = colorFilter; }
    }

    public class GradientDrawable : Drawable
    {
        public enum Orientation { TopBottom, TrBl, RightLeft, BrTl, BottomTop, BlTr, LeftRight, TlBr }

        public GradientDrawable() { }
        /// <summary>
        /// The orientation is ignored in this stub; Android's GradientDrawable keeps it to lay out
        /// the colours.
        /// </summary>
        public GradientDrawable(Orientation orientation, int[] colors)
        {
            Colors = colors;
        }

        public int[] Colors { get; private set; }
        public int StrokeWidth { get; private set; }

        /// <summary>
        /// The corner radius and the stroke colour are dropped in this stub, while Android's
        /// GradientDrawable keeps both; only the stroke width is recorded.
        /// </summary>
        public void SetCornerRadius(float radius) { }
        public void SetStroke(int width, Color color) { StrokeWidth = width; }
        public void SetColor(int argb) { Colors = new[] { argb }; }
        public void SetColors(int[] colors) { Colors = colors; }

        public override int Opacity => -3;
        public override void Draw(Canvas canvas) { }
        public override void SetAlpha(int alpha) { Alpha = alpha; }
        public override void SetColorFilter(ColorFilter colorFilter) { ColorFilter = colorFilter; }

        internal static GradientDrawable FromShape(Resources res, XElement shape)
        {
            var d = new GradientDrawable();
            foreach (var part in shape.Elements())
            {
                switch (part.Name.LocalName)
                {
                    case "solid":
                        var c = AttrOf(part, "color");
                        if (c != null) d.SetColor(res.ResolveColor(c));
                        break;
                    case "gradient":
                        var start = AttrOf(part, "startColor");
                        var end = AttrOf(part, "endColor");
                        if (start != null && end != null) d.SetColors(new[] { res.ResolveColor(start), res.ResolveColor(end) });
                        break;
                    case "stroke":
                        var sc = AttrOf(part, "color");
                        d.SetStroke(Dim(res, part, "width", 0), new Color(sc != null ? res.ResolveColor(sc) : 0));
                        break;
                    case "corners":
                        d.SetCornerRadius(Dim(res, part, "radius", 0));
                        break;
                    case "size":
                        d.intrinsicWidth = Dim(res, part, "width", -1);
                        d.intrinsicHeight = Dim(res, part, "height", -1);
                        break;
                }
            }
            return d;
        }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] _layers;
        /// <summary>
        /// Layers that get no id keep 0 in this stub, while Android marks them with View.NO_ID
        /// (-1), so FindDrawableByLayerId(0) can match an unset layer here.
        /// </summary>
        readonly int[] _ids;

        public LayerDrawable(Drawable[] layers)
        {
            _layers = layers ?? new Drawable[0];
            _ids = new int[_layers.Length];
        }

        public Drawable GetDrawable(int index) => _layers[index];
        public void SetId(int index, int id) { _ids[index] = id; }

        public Drawable FindDrawableByLayerId(int id)
        {
            for (var i = _layers.Length - 1; i >= 0; i--)
                if (_ids[i] == id)
                    return _layers[i];
            return null;
        }

        public override int IntrinsicWidth => _layers.Length == 0 ? -1 : _layers.Max(l => l.IntrinsicWidth);
        public override int IntrinsicHeight => _layers.Length == 0 ? -1 : _layers.Max(l => l.IntrinsicHeight);
        public override int Opacity => -3;
        public override void Draw(Canvas canvas) { foreach (var l in _layers) l.Draw(canvas); }
        public override void SetAlpha(int alpha) { Alpha = alpha; foreach (var l in _layers) l.SetAlpha(alpha); }
        public override void SetColorFilter(ColorFilter colorFilter) { ColorFilter = colorFilter; foreach (var l in _layers) l.SetColorFilter(colorFilter); }
        public override Drawable Mutate() { foreach (var l in _layers) l.Mutate(); return this; }
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    using Drawable = Android.Graphics.Drawables.Drawable;

    public sealed class DrawableCompat : Java.Lang.Object
    {
        public static Drawable Wrap(Drawable drawable) => drawable;
        public static void SetTint(Drawable drawable, int tint) => drawable.SetTint(tint);
        public static void SetTintList(Drawable drawable, ColorStateList tint) => drawable.SetTintList(tint);
    }
}

namespace Android.Support.V4.Content.Res
{
    using Android.Graphics.Drawables;

    /// <summary>
    /// GetDrawable ignores its theme argument, which Android uses to resolve theme attributes in
    /// the drawable.
    /// </summary>
    public sealed class ResourcesCompat : Java.Lang.Object
    {
        // A new drawable each call, as Android gives a fresh instance per load.
        public static Drawable GetDrawable(Resources res, int id, Resources.Theme theme) =>
            Drawable.Load(res, res.GetResourceTypeName(id), res.GetResourceEntryName(id));
    }
}
