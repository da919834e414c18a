/*
 * Android view utilities. One sizes a ListView to the summed height of its rows so it can sit
 * inside a ScrollView. The other converts dp to pixels for the current display.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace DallaVik.Droid.App.Helpers
{
    public static class ViewHelpers
    {
        /// <summary>
        /// Changes ListView height based off its children, fixing issue with listView not scrolling and being inside a ScrollView
        /// </summary>
        /// <param name="listView"></param>
        public static void SetListViewHeightBasedOnChildren(ListView listView)
        {

            IListAdapter listAdapter = listView.Adapter;

            if (listAdapter == null)
            {
                return;
            }

            int totalHeight = 0;
            for (int i = 0; i < listAdapter.Count; i++)
            {
                // Each row is built fresh with a null convertView and measured with no constraint,
                // so MeasuredHeight is its natural height.
                View listItem = listAdapter.GetView(i, null, listView);
                listItem.Measure(View.MeasureSpec.MakeMeasureSpec(0,MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                totalHeight += listItem.MeasuredHeight;
                     
            }

            var param = listView.LayoutParameters;
            // Dividers sit only between rows. For example, 3 rows of 50px with 2px dividers give
            // 150 + 2×2 = 154. For an empty adapter, Math.Max turns -1 into 0, so the height stays
            // 0.
            param.Height = totalHeight + (listView.DividerHeight * Math.Max(listAdapter.Count - 1, 0));
            listView.LayoutParameters = param;
            // RequestLayout makes the new height take effect.
            listView.RequestLayout();

        }

        public static float GetPxFromDp(Context context, float dp)
        {
            // For example, 16dp at a density of 2.0 gives 32px.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
        }
    }
}
