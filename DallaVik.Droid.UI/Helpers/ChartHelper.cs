/*
 * Styles line charts from the charting library and lays out x-axis labels that span several lines.
 * The styling methods each set fixed look options on a data set, an axis or a chart. The text
 * methods treat '-' in a label as a line break; CustomXAxisRenderer uses them to measure and draw
 * stacked labels. SetYAxisGranularity picks the y range, either fixed or padded around the data.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using DallaVik.Business.Helpers;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using Java.Lang;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.Content;
using MikePhil.Charting.Util;

namespace DallaVik.Droid.UI.Helpers
{
    public static class ChartHelper
    {
        //Chart Styling
        public const float CHART_PADDING = 10;
        /// <summary>
        /// CHART_PADDING is used as an absolute y padding when all values are equal, and as the
        /// left-axis label offset. This fraction pads the data span otherwise.
        /// </summary>
        public const float CHART_PADDING_AS_PERCENTAGE = 0.1f;

        // Line Data Set 
        public static void StyleDataSet(LineDataSet dataSet, Context context, string hexColor, int lineWidth, int circleRadius, int circleHoleRadius)
        {
            // ParseColor takes a string such as "#RRGGBB" and throws on one it cannot parse.
            Color color = Color.ParseColor(hexColor);

            dataSet.SetDrawFilled(true);
            // The area under the line fades from this color at alpha 35 of 255 at the top to fully
            // transparent at the bottom.
            Color firstColor = Color.Argb(35, color.R, color.G, color.B);
            Color secondColor = Color.Argb(0, color.R, color.G, color.B);
            int[] gradientColors = { (int)firstColor, (int)secondColor };

            GradientDrawable drawable = new GradientDrawable(GradientDrawable.Orientation.TopBottom, gradientColors);
            drawable.SetCornerRadius(0f);

            dataSet.FillDrawable = drawable;
            dataSet.SetCircleColor(color);
            dataSet.CircleRadius = circleRadius;
            dataSet.CircleHoleRadius = circleHoleRadius;
            // The second argument is the line's alpha, taken from the parsed color, so an
            // "#AARRGGBB" string also sets the line's transparency.
            dataSet.SetColor(color, color.A);
            dataSet.LineWidth = lineWidth;
            dataSet.SetDrawValues(false);
            dataSet.SetDrawHighlightIndicators(false);
        }

        // X Axis
        public static void StyleXAxis(Context context, XAxis xAxis, float fontSize)
        {
            xAxis.Enabled = false;
        }

        // Y Axis
        public static void StyleLeftAxis(Context context, YAxis axisLeft, float fontSize)
        {
            axisLeft.SetDrawAxisLine(true);
            axisLeft.AxisLineColor = Color.White;
            axisLeft.GridColor = ContextCompat.GetColor(context, Resource.Color.graph_faint_grid);
            axisLeft.GridLineWidth = 1;
            axisLeft.TextColor = ContextCompat.GetColor(context, Resource.Color.graph_data_label);
            axisLeft.TextSize = fontSize;
            axisLeft.XOffset = CHART_PADDING;
            // Labels print the raw float through ToString, so there is no fixed decimal count: 10
            // shows as "10", 12.5 as "12.5".
            axisLeft.ValueFormatter = new DecimalValueFormatter();
        }

        // Right Axis
        public static void RemoveRightAxis(YAxis axisRight)
        {
            axisRight.SetDrawLabels(false);
            axisRight.SetDrawAxisLine(false);
            axisRight.SetDrawGridLines(false);
        }

        // Base Chart
        public static void StyleBaseChart(LineChart chart)
        {
            chart.Description.Enabled = false;
            chart.SetDrawBorders(false);
            chart.Legend.Enabled = false;
            // With touch off, the chart does no highlighting, dragging or zooming.
            chart.SetTouchEnabled(false);
        }

        // Formatting
        internal class DecimalValueFormatter : Java.Lang.Object, IAxisValueFormatter
        {
            public string GetFormattedValue(float value, MikePhil.Charting.Components.AxisBase axis)
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Draws a '-' separated label as stacked lines, starting from the anchor point and working
        /// upward one line height at a time.
        /// </summary>
        public static void DrawXAxisValue(Canvas c, string text, float x, float y, Paint paint, MPPointF anchor, float angleDegrees)
        {
            float drawOffsetX = 0.0f;
            float drawOffsetY = 0.0f;

            var fontMetrics = new Paint.FontMetrics();
            var rect = new Rect();

            //Convert it into a list as it is easier to calculate
            List<string> lines = text.Split('-').ToList();
            // Reversing lets the loop draw the bottom line first. For example, "12-Mar" draws
            // "Mar" at y and "12" one line above, keeping the original top-to-bottom order.
            lines.Reverse();

            // The segment with the most characters sets the left edge and the horizontal anchor
            // shift.
            string maxLen = lines.OrderByDescending(a => a.Length).First();

            // GetFontMetrics returns the line spacing. That spacing is both the step between lines
            // and the unit for the vertical anchor shift.
            float lineHeight = paint.GetFontMetrics(fontMetrics);
            paint.GetTextBounds(maxLen, 0, maxLen.Length, rect);

            // Removing the glyph's left bearing puts the ink at x. Adding the negated ascent moves
            // the baseline down, so y marks the top of the first drawn line.
            drawOffsetX -= rect.Left;
            drawOffsetY += -fontMetrics.Ascent;

            Paint.Align originalTextAlign = paint.TextAlign;
            // Left alignment makes the offsets computed here exact. The caller's alignment is
            // restored afterwards because the paint belongs to the renderer.
            paint.TextAlign = Paint.Align.Left;

            // An anchor of (0.5, 0) shifts the block left by half the longest segment's width,
            // centring it on x. The y shift uses one line height, not the whole block.
            if (anchor.X != 0f || anchor.Y != 0f)
            {
                drawOffsetX -= rect.Width() * anchor.X;
                drawOffsetY -= lineHeight * anchor.Y;
            }

            drawOffsetX += x;
            drawOffsetY += y;

            foreach (string line in lines)
            {
                c.DrawText(line, drawOffsetX, drawOffsetY, paint);
                drawOffsetY -= lineHeight;
            }

            paint.TextAlign = originalTextAlign;
        }

        /// <summary>
        /// Height is the first segment's bounds times the segment count, so "12-Mar" measures twice
        /// the height of "12". Line spacing is not included.
        /// </summary>
        public static int CalcTextHeight(Paint paint, string demoText)
        {
            List<string> lines = demoText.Split('-').ToList();

            var result = new Rect();
            result.Set(0, 0, 0, 0);
            paint.GetTextBounds(lines[0], 0, lines[0].Length, result);

            return result.Height() * lines.Count();
        }

        /// <summary>
        /// The returned FSize comes from the library's pool, and the caller must recycle it, as
        /// ComputeSize does.
        /// </summary>
        public static FSize CalcTextSize(Paint paint, string demoText)
        {
            string longestLine = demoText.Split('-').ToList().OrderByDescending(a => a.Length).First();
            var result = FSize.GetInstance(0, 0);
            CalcTextSize(paint, longestLine, result);
            return result;
        }

        private static void CalcTextSize(Paint paint, string demoText, FSize outputFSize)
        {

            var result = new Rect();
            result.Set(0, 0, 0, 0);
            paint.GetTextBounds(demoText, 0, demoText.Length, result);
            outputFSize.Width = result.Width();
            outputFSize.Height = result.Height();
        }


        /// <summary>
        /// Fixed axes use measurementMin and measurementMax. Otherwise, equal values get
        /// ±CHART_PADDING floored at 0, so 5 gives 0 to 15. Unequal values are padded by 10% of the
        /// truncated span: 20.7 to 80.2 gives a span of 60, padding 6, axis 14 to 86, with the
        /// minimum clamped at 0.
        /// </summary>
        public static void SetYAxisGranularity(YAxis yAxis, double measurementMin, double measurementMax, bool isStaticYAxis, double min, double max)
        {
            // Passing true forces exactly six labels, spread evenly from the axis minimum to the
            // maximum.
            yAxis.SetLabelCount(6, true);

            if (isStaticYAxis)
            {
                yAxis.AxisMinimum = (float)measurementMin;
                yAxis.AxisMaximum = (float)measurementMax;
            }

            else
            {
                if (max == min)
                {
                    yAxis.AxisMaximum = (float)max + CHART_PADDING;
                    var lessPadding = (float)max - CHART_PADDING;
                    if (lessPadding < 0)
                        lessPadding = 0;
                    yAxis.AxisMinimum = lessPadding;
                }
                else
                {
                    var padding = ((int)max - (int)min) * CHART_PADDING_AS_PERCENTAGE;
                    yAxis.AxisMinimum = (int)min - (int)padding;
                    yAxis.AxisMaximum = (int)max + (int)padding;
                    if (yAxis.AxisMinimum < 0)
                    {
                        yAxis.AxisMinimum = 0;
                    }
                }
            }
        }
    }
}
