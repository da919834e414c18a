/*
 * Pairs a form control with the TextView that shows its error, so that BaseForm can bind, read and
 * restyle it. Input is an object that each subclass casts to its own control type, so assigning
 * the wrong control fails with InvalidCastException on first use.
 */
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;

namespace DallaVik.Droid.UI.Models.InputModels
{
	public abstract class InputAndError
	{
		protected InputAndError(Activity activity)
		{
			Activity = activity;
		}

		protected Activity Activity { get; set; }
		public TextView ErrorMessage { get; set; }

		public abstract void SetErrorState();
		public abstract void SetNormalState();
		public abstract void ClearFocus();

		public abstract void BindFocusChange(Action<object, View.FocusChangeEventArgs, InputAndError> action);
		public abstract void BindTextChange(EventHandler<TextChangedEventArgs> disableButton);
		public abstract void BindCheckedChange(Action disableButton);
		public abstract object GetValue();

		public object Input { get; set; }

		public void HideErrorMessage()
		{
			Activity.RunOnUiThread(() =>
			{
				ErrorMessage.Text = string.Empty;
				ErrorMessage.Visibility = ViewStates.Invisible;
			});
		}

		/// <summary>
		/// ErrorMessage must be set before either helper is called. Both helpers post to the UI
		/// thread, so callers on background threads are allowed.
		/// </summary>
		public void ShowErrorMessage(string error)
		{
			Activity.RunOnUiThread(() =>
			{
				ErrorMessage.Text = error;
				ErrorMessage.Visibility = ViewStates.Visible;
			});
		}
	}
}
