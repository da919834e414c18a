/*
 * Builds a chart marker from a layout whose image holds a layered drawable. The inner circle is
 * tinted with the given color, and the outer circle's border is drawn in that same color.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Graphics.Drawable;
using Android.Widget;
using MikePhil.Charting.Components;
using Entry = MikePhil.Charting.Data.Entry;

namespace DallaVik.Droid.UI.Adapters.ChartSettings
{
    public class CustomMarkerView : MarkerView
    {

        public CustomMarkerView(Context context, int layoutResource, Color color) : base(context, layoutResource)
        {
            var markerDrawableImage = FindViewById<ImageView>(Resource.Id.markerDrawable);
            var markerDrawable = (LayerDrawable) markerDrawableImage.Drawable;
            var outerCircleDrawable =
                (GradientDrawable) markerDrawable.FindDrawableByLayerId(Resource.Id.outerCircleDrawable);
            var innerCircleDrawable =
                markerDrawable.FindDrawableByLayerId(Resource.Id.innerCircleDrawable);
            DrawableCompat.SetTint(innerCircleDrawable, (int)color);

            // The border width comes from a dimension resource and is cut down to whole pixels.
            var width = (int) Resources.GetDimension(Resource.Dimension.circleBorderWidth);
            outerCircleDrawable.SetStroke(width, color);

            // Shifts the marker left and up by half its width and height, so its center sits on
            // the highlighted point.
            SetOffset(-(Width / 2), -(Height / 2));
        }
    }
}
