/*
 * Wraps a Button and a ProgressBar from an inflated layout inside a RelativeLayout, so the button
 * can show a busy spinner in place of its label. SetText records the label that StopBusy restores;
 * StartBusy blanks the text and shows the spinner. Each busy call does nothing when the button is
 * already in that state. The Set…Style methods recolour the background, the text and the spinner.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace DallaVik.Droid.UI.CustomViews
{
    public class StateButton : RelativeLayout
    {
        private Context _context;
        /// <summary>
        /// Written only by SetText; text put straight into Button.Text is not what StopBusy
        /// restores.
        /// </summary>
        private string _text;
        
        /// <summary>
        /// Public and writable: setting it directly skips the view changes and can make StartBusy
        /// or StopBusy do nothing.
        /// </summary>
        public bool IsBusy;
        
        ProgressBar _progressBar;
        public Button Button;
        
        /// <summary>
        /// All three constructors run Initialize, so Button and _progressBar are set before any
        /// other method can use them.
        /// </summary>
        public StateButton(Context context) : base(context) {
            Initialize(context);
        }
        
        public StateButton(Context context, IAttributeSet attrs) : base(context, attrs) {
            Initialize(context);
        }
        
        public StateButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            Initialize(context);
        }

        private void Initialize(Context context) {
            _context = context;
            // Because the layout is inflated with a null parent, the layout_ attributes on its
            // root are ignored when it is added here.
            var view = View.Inflate(context, Resource.Layout.View_StateButton, null);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.loading);
            Button = view.FindViewById<Button>(Resource.Id.button);
            AddView(view);
        }

        public void StartBusy() {
            if (!IsBusy) {
                IsBusy = true;
                Button.Text = string.Empty;
                _progressBar.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// If SetText was never called, the label comes back null and the button shows no text.
        /// </summary>
        public void StopBusy() {
            if (IsBusy) {
                IsBusy = false;
                _progressBar.Visibility = ViewStates.Gone;
                Button.Text = _text;
            }
        }

        public void SetText(string text) {
            _text = text;
            Button.Text = text;
        }

        public void SetWarningStyle() {
            Button.SetBackgroundResource(Resource.Drawable.ButtonBGWarning);
            var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.warningButtonText));
            Button.SetTextColor(colour);
            // The spinner is tinted with the text colour so it matches the hidden label.
            _progressBar.IndeterminateDrawable.SetColorFilter(colour, PorterDuff.Mode.Multiply);
        }

        public void SetSuccessStyle() {
            Button.SetBackgroundResource(Resource.Drawable.ButtonBGSuccess);
            var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.successButtonText));
            Button.SetTextColor(colour);
            _progressBar.IndeterminateDrawable.SetColorFilter(colour, PorterDuff.Mode.Multiply);
        }
        
        public void SetLightStyle()
        {
            Button.SetBackgroundResource(Resource.Drawable.ButtonBGBorderBlue);
            var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.AU_Blue));
            Button.SetTextColor(colour);
            
            // Only this style and the two ghost styles force 14sp; the warning and success styles
            // keep the layout's text size.
            Button.SetTextSize(ComplexUnitType.Sp, 14);
            
            _progressBar.IndeterminateDrawable.SetColorFilter(colour, PorterDuff.Mode.Multiply);
        }
        
        public void SetGhostStyle()
        {
            Button.SetBackgroundResource(Resource.Drawable.ButtonBGBorderWhite);
            var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.white));
            Button.SetTextColor(colour);
            
            Button.SetTextSize(ComplexUnitType.Sp, 14);
            _progressBar.IndeterminateDrawable.SetColorFilter(colour, PorterDuff.Mode.Multiply);
        }

        public void SetListGhostStyle()
        {
            Button.SetBackgroundResource(Resource.Drawable.ButtonBGBorderBlack);
            var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.blackText));
            Button.SetTextColor(colour);
            
            Button.SetTextSize(ComplexUnitType.Sp, 14);
            // Unlike the other styles, the spinner here is white rather than the black text
            // colour.
            var progressBarColour = new Color(ContextCompat.GetColor(_context, Resource.Color.white));
            _progressBar.IndeterminateDrawable.SetColorFilter(progressBarColour, PorterDuff.Mode.Multiply);
        }
    }
}
