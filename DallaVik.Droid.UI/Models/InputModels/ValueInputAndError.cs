/*
 * Wraps a plain value rather than a view. The caller assigns Input, GetValue returns it unchanged,
 * and no view events are bound. Styling goes through optional callbacks; with the one-argument
 * constructor both are null, so the state methods do nothing.
 */
using Android.App;
using Android.Text;
using Android.Views;
using System;

namespace DallaVik.Droid.UI.Models.InputModels
{
	public class ValueInputAndError : InputAndError
	{
		private Action _setNormalState;
		private Action _setErrorState;
		public ValueInputAndError(Activity activity) : base(activity)
		{
		}

		public ValueInputAndError(Activity activity, Action setNormalState, Action setErrorState) : base(activity)
		{
			_setNormalState = setNormalState;
			_setErrorState = setErrorState;
		}

		public override void SetNormalState()
		{
			_setNormalState?.Invoke();
		}

		public override void SetErrorState()
		{
			_setErrorState?.Invoke();
		}

		public override void ClearFocus()
		{
		}

		public override void BindFocusChange(Action<object, View.FocusChangeEventArgs, InputAndError> action)
		{
		}

		public override void BindTextChange(EventHandler<TextChangedEventArgs> disableButton)
		{
		}

		/// <summary>
		/// Returns Input exactly as set, which may be null.
		/// </summary>
		public override object GetValue()
		{
			return Input;
		}

		public override void BindCheckedChange(Action disableButton)
		{
		}
	}
}
