// Android device stand-in: Android.Text (Html.FromHtml to spanned text with its links, input filters, text-change args), Android.Text.Method and Android.Util (units, display metrics, Log).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : ICharSequence { }

    public interface IInputFilter
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// This stub drops the before and after counts, so only Text and Start can be read. The
        /// Xamarin.Android class also carries them as BeforeCount and AfterCount.
        /// </summary>
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
    }

    /// <summary>Plain text with the link targets (URL spans) it carries.</summary>
    public sealed class SpannedString : Java.Lang.Object, ISpanned
    {
        public SpannedString(string text, IList<(int start, int end, string url)> links = null)
        {
            Text = text ?? "";
            Links = links ?? new List<(int, int, string)>();
        }
        public string Text { get; }
        public IList<(int start, int end, string url)> Links { get; }
        public int Length() => Text.Length;
        public char CharAt(int index) => Text[index];
        public override string ToString() => Text;

        /// <summary>The text with each link's target written after it, as the screen dump shows it.</summary>
        public string WithLinks()
        {
            if (Links.Count == 0) return Text;
            var sb = new StringBuilder(Text);
            for (int i = Links.Count - 1; i >= 0; i--) sb.Insert(Links[i].end, " <" + Links[i].url + ">");
            return sb.ToString();
        }
    }

    public static class Html
    {
        static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z0-9]+)([^>]*)>|<!--.*?-->", RegexOptions.Singleline);
        static readonly Regex Href = new Regex(@"href\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);

        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>Tags are dropped, block ends and &lt;br&gt; become line breaks, entities are decoded and
        /// &lt;a href&gt; becomes a link span over its text.</summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            // This stub ignores flags, so compact and legacy modes give the same text. On Android,
            // the legacy mode leaves a blank line between paragraph blocks and compact mode does
            // not.
            var sb = new StringBuilder();
            var links = new List<(int, int, string)>();
            var open = new Stack<(int start, string url)>();
            int pos = 0;
            source ??= "";
            foreach (Match m in Tag.Matches(source))
            {
                AppendText(sb, source.Substring(pos, m.Index - pos));
                pos = m.Index + m.Length;
                if (!m.Groups[2].Success) continue;
                var name = m.Groups[2].Value.ToLowerInvariant();
                bool closing = m.Groups[1].Value == "/";
                if (name == "br") sb.Append('\n');
                else if (name == "p" || name == "div" || name == "li" || name == "ul" || name == "ol" || (name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1])))
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != '\n') sb.Append('\n');
                    if (closing && (name == "p" || name[0] == 'h')) sb.Append('\n');
                }
                else if (name == "a" && !closing)
                {
                    var h = Href.Match(m.Groups[3].Value);
                    open.Push((sb.Length, h.Success ? WebUtility.HtmlDecode(h.Groups[2].Success ? h.Groups[2].Value : h.Groups[3].Success ? h.Groups[3].Value : h.Groups[4].Value) : null));
                }
                else if (name == "a" && open.Count > 0)
                {
                    var (start, url) = open.Pop();
                    if (url != null) links.Add((start, sb.Length, url));
                }
            }
            AppendText(sb, source.Substring(pos));
            var text = sb.ToString();
            var trimmed = text.TrimEnd('\n');
            links.RemoveAll(l => l.Item1 > trimmed.Length);
            for (int i = 0; i < links.Count; i++) if (links[i].Item2 > trimmed.Length) links[i] = (links[i].Item1, trimmed.Length, links[i].Item3);
            links.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            return new SpannedString(trimmed, links);
        }

        static void AppendText(StringBuilder sb, string raw)
        {
            if (raw.Length == 0) return;
            var t = Regex.Replace(raw, @"\s+", " ");
            if (t == " " && (sb.Length == 0 || sb[sb.Length - 1] == '\n')) return;
            sb.Append(WebUtility.HtmlDecode(t));
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        static LinkMovementMethod _instance;
        public static IMovementMethod Instance => _instance ??= new LinkMovementMethod();
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
        public float ScaledDensity { get; set; } = 1f;
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public int DensityDpi { get; set; } = 160;
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.DensityDpi / 72f;
                case ComplexUnitType.In: return value * metrics.DensityDpi;
                case ComplexUnitType.Mm: return value * metrics.DensityDpi / 25.4f;
                default: return value;
            }
        }
    }

    /// <summary>Logcat: lines are printed with the next screen.</summary>
    public static class Log
    {
        public static int Error(string tag, string msg)
        {
            // This stub sends nothing to logcat: the line goes to the device's screen log. The
            // return value is the length of that composed line, not the number of bytes Android
            // reports as written.
            var line = "E/" + tag + ": " + msg;
            Android.App.Device.Log(line);
            return line.Length;
        }
    }
}
