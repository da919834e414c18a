/*
 * Wraps an EditText. GetValue returns its text, and the state methods swap its background between
 * the two resource ids below. Focus and text changes are forwarded to the form's handlers, and
 * view changes are posted to the UI thread.
 */
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;

namespace DallaVik.Droid.UI.Models.InputModels
{
	public class TextInputAndError : InputAndError
	{
		public const int ERROR_BG_RESOURCE = Resource.Drawable.edittext_primary_error;

		public const int BG_RESOURCE = Resource.Drawable.edittext_primary;

		public TextInputAndError(Activity activity) : base(activity)
		{
		}

		public override void SetNormalState()
		{
			Activity.RunOnUiThread(() =>
			((EditText)Input).SetBackgroundResource(BG_RESOURCE)
			);
		}

		public override void SetErrorState()
		{
			Activity.RunOnUiThread(() =>
			((EditText)Input).SetBackgroundResource(ERROR_BG_RESOURCE)
			);
		}

		public override void ClearFocus()
		{
			Activity.RunOnUiThread(() =>
			((EditText)Input).ClearFocus());
		}

		/// <summary>
		/// Passes this wrapper as the third argument so the handler can tell which field lost
		/// focus.
		/// </summary>
		public override void BindFocusChange(Action<object, View.FocusChangeEventArgs, InputAndError> action)
		{
			((EditText)Input).FocusChange += (sender, e) => action(sender, e, this);
		}

		public override void BindTextChange(EventHandler<TextChangedEventArgs> disableButton)
		{
			((EditText)Input).TextChanged += disableButton;
		}

		public override object GetValue()
		{
			return ((EditText)Input).Text;
		}

		public override void BindCheckedChange(Action disableButton)
		{
		}
	}
}
