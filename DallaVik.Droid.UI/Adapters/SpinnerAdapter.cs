/*
 * Adapts a string list for a Spinner whose first entry serves as a hint. Position 0 cannot be
 * picked from the drop-down and is drawn in the placeholder gray; every other item is enabled and
 * drawn black. The constructors only forward to ArrayAdapter.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Application = Android.App.Application;

namespace DallaVik.Droid.UI.Adapters
{
    public class SpinnerAdapter : ArrayAdapter<string>
    { 
        /// <summary>
        /// This is the JNI constructor that the Xamarin runtime uses when it wraps an existing Java
        /// object.
        /// </summary>
        public SpinnerAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        
        // Typical code to construct
        public SpinnerAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public SpinnerAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId) { }
        public SpinnerAdapter(Context context, int textViewResourceId, string[] objects) : base(context, textViewResourceId, objects) { }
        public SpinnerAdapter(Context context, int textViewResourceId, IList<string> objects) : base(context, textViewResourceId, objects) { }
        public SpinnerAdapter(Context context, int resource, int textViewResourceId, string[] objects) : base(context, resource, textViewResourceId, objects) { }
        public SpinnerAdapter(Context context, int resource, int textViewResourceId, IList<string> objects) : base(context, resource, textViewResourceId, objects) { }

        /// <summary>
        /// A disabled item cannot be clicked in the drop-down, but the spinner can still show
        /// position 0 as its initial selection.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            // Disable the first item from Spinner
            // First item will be use for hint
            return position != 0;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            var view = base.GetDropDownView(position, convertView, parent);
            
            // The cast needs the drop-down row's root view to be a TextView; a layout with another
            // root throws an InvalidCastException here.
            var tv = (TextView) view;
            
            // Set the hint color
            if(position == 0)
            {
                // Both branches set a colour because convertView may be a recycled row that once
                // showed the hint.
                tv.SetTextColor(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.grayPlaceholder)));
            }
            else
            {
                // to reset the color to default
                tv.SetTextColor(Color.Black);
            }
            
            return view;
        }
    }
}
