/*
 * Replaces the library's x-axis label drawing so that labels split on '-' are measured and drawn
 * as stacked lines through ChartHelper. DrawLabels converts entry values to pixels and skips
 * labels outside the view. It can also nudge the first and last labels inward, then draws each
 * label through the overridden DrawLabel. ComputeSize resizes the axis for multi-line labels, and
 * RenderLimitLineLabel places limit line text using the multi-line height.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Lang;
using MikePhil.Charting.Animation;
using MikePhil.Charting.Components;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Highlight;
using MikePhil.Charting.Renderer;
using MikePhil.Charting.Util;

namespace DallaVik.Droid.UI.Helpers
{
    public class CustomXAxisRenderer : XAxisRenderer
    {
        public CustomXAxisRenderer(MikePhil.Charting.Util.ViewPortHandler viewPortHandler, XAxis xAxis, Transformer trans) : base(viewPortHandler, xAxis, trans)
        {
        }

        protected override void DrawLabels(Canvas c, float pos, MPPointF anchor)
        {
            var labelRotationAngleDegrees = MXAxis.LabelRotationAngle;
            var centeringEnabled = MXAxis.IsCenterAxisLabelsEnabled;

            // The transformer works on x,y pairs. Only the even x slots are filled, and the y
            // slots stay zero.
            var positions = new float[MXAxis.MEntryCount * 2];

            for (var i = 0; i < positions.Length; i += 2)
            {
                // only fill x values
                if (centeringEnabled)
                {
                    // With centering on, the position comes from the centered entries. The label
                    // text below still formats MEntries, the uncentered value.
                    positions[i] = MXAxis.MCenteredEntries[i / 2];
                }
                else
                {
                    positions[i] = MXAxis.MEntries[i / 2];
                }
            }

            // Converts the value-space pairs to screen pixels in place in the same array.
            MTrans.PointValuesToPixel(positions);

            for (var i = 0; i < positions.Length; i += 2)
            {
                var x = positions[i];

                // Labels whose pixel x falls outside the content area are skipped entirely.
                if (MViewPortHandler.IsInBoundsX(x))
                {
                    var label = MAxis.ValueFormatter.GetFormattedValue(MXAxis.MEntries[i / 2], MXAxis);

                    if (MXAxis.IsAvoidFirstLastClippingEnabled)
                    {
                        // Clipping uses the segment with the most characters, since that line is
                        // normally the widest one drawn.
                        string labelOfXValue = label.Split('-').ToList().OrderByDescending(a => a.Length).First();
                        // avoid clipping of the last
                        if (i / 2 == MXAxis.MEntryCount - 1 && MXAxis.MEntryCount > 1)
                        {
                            // The last label moves left by half its width only if it is wider than
                            // twice the right offset and would run past the chart width.
                            var width = Utils.CalcTextWidth(MAxisLabelPaint, labelOfXValue);

                            if (width > MViewPortHandler.OffsetRight() * 2
                                && x + width > MViewPortHandler.ChartWidth)
                                x -= width / 2;

                            // avoid clipping of the first
                        }
                        else if (i == 0)
                        {
                           // The first label always moves right by half its width. A chart with a
                           // single label takes this branch, because the last-label branch needs
                           // more than one entry.
                           float textWidth = Utils.CalcTextWidth(MAxisLabelPaint, labelOfXValue);
                            x += textWidth / 2;
                        }
                    }

                    DrawLabel(c, label, x, pos, anchor, labelRotationAngleDegrees); 
                }
            }
        }

        protected override void DrawLabel(Canvas c, string formattedLabel, float x, float y, MPPointF anchor, float angleDegrees)
        {
            ChartHelper.DrawXAxisValue(c, formattedLabel, x, y, MAxisLabelPaint, anchor, angleDegrees);
        }

        protected override void ComputeSize()
        {
            // The base pass runs first. Its label sizes are then overwritten with multi-line
            // measurements, because the base treats each label as one line.
            base.ComputeSize();

            var longest = MXAxis.LongestLabel;
            // Typeface and size are set before measuring, so the measured sizes match the drawn
            // text.
            MAxisLabelPaint.SetTypeface(MXAxis.Typeface);
            MAxisLabelPaint.TextSize = MXAxis.TextSize;

            var labelSize = ChartHelper.CalcTextSize(MAxisLabelPaint, longest);
            var labelWidth = labelSize.Width;
            var labelHeight = ChartHelper.CalcTextHeight(MAxisLabelPaint, longest);

            // The rotated size is the bounding box of the label block turned by the rotation
            // angle.
            var labelRotatedSize = Utils.GetSizeOfRotatedRectangleByDegrees(labelWidth, labelHeight, MXAxis.LabelRotationAngle);

            MXAxis.MLabelWidth = (int)System.Math.Round(labelWidth);
            MXAxis.MLabelHeight = (int)System.Math.Round((double)labelHeight);
            MXAxis.MLabelRotatedWidth = (int)System.Math.Round(labelRotatedSize.Width);
            MXAxis.MLabelRotatedHeight = (int)System.Math.Round(labelRotatedSize.Height);

            // Both FSize objects go back to the library's pool, so neither may be used after this
            // point.
            FSize.RecycleInstance(labelRotatedSize);
            FSize.RecycleInstance(labelSize);
        }

        public override void RenderLimitLineLabel(Canvas c, LimitLine limitLine, float[] position, float yOffset)
        {
            var label = limitLine.Label;

            if (label != null && !string.IsNullOrEmpty(label))
            {
                MLimitLinePaint.TextSize = limitLine.TextSize;
                MLimitLinePaint.SetPathEffect(null);
                MLimitLinePaint.Color = new Color(limitLine.TextColor);
                MLimitLinePaint.StrokeWidth = 0.5f;
                MLimitLinePaint.SetStyle(limitLine.TextStyle);

                float xOffset = limitLine.LineWidth + limitLine.XOffset;

                var labelPosition = limitLine.LabelPosition;

                if (labelPosition == LimitLine.LimitLabelPosition.RightTop)
                {
                    MLimitLinePaint.TextAlign = Paint.Align.Left;
                    // At top positions the multi-line height is added, so the text's baseline
                    // falls below the top of the content area rather than above it.
                    var textHeight = ChartHelper.CalcTextHeight(MLimitLinePaint, label);
                    c.DrawText(label, position[0] + xOffset, MViewPortHandler.ContentTop()
                            + yOffset + textHeight, MLimitLinePaint);
                }
                else if (labelPosition == LimitLine.LimitLabelPosition.RightBottom)
                {
                    MLimitLinePaint.TextAlign = Paint.Align.Left;
                    // Bottom labels sit with their baseline yOffset above the content bottom,
                    // offset to the right of the line.
                    c.DrawText(label, position[0] + xOffset, MViewPortHandler.ContentBottom()
                            - yOffset, MLimitLinePaint);
                }
                else if (labelPosition == LimitLine.LimitLabelPosition.LeftTop)
                {
                    MLimitLinePaint.TextAlign = Paint.Align.Right;
                    var textHeight = ChartHelper.CalcTextHeight(MLimitLinePaint, label);
                    c.DrawText(label, position[0] - xOffset, MViewPortHandler.ContentTop()
                            + yOffset + textHeight, MLimitLinePaint);
                }
                else
                {
                    MLimitLinePaint.TextAlign = Paint.Align.Right;
                    // This branch covers LeftBottom and any other position: right-aligned, left of
                    // the line, baseline near the bottom.
                    c.DrawText(label, position[0] - xOffset, MViewPortHandler.ContentBottom()
                            - yOffset, MLimitLinePaint);
                }
            }
        }
    }
}
