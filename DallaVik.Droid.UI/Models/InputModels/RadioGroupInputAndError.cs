/*
 * Wraps a RadioGroup whose value is the Tag of the checked button. Its state, focus and binding
 * methods do nothing, so radio changes never trigger form validation by themselves.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Interfaces;
using System;

namespace DallaVik.Droid.UI.Models.InputModels
{
	public class RadioGroupInputAndError : InputAndError
	{
		private readonly Context _context;

		public RadioGroupInputAndError(Activity activity) : base(activity)
		{
			_context = activity;
		}

		public override void SetNormalState()
		{
		}

		public override void SetErrorState()
		{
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

		public override object GetValue()
		{
			var radioId = ((RadioGroup)Input).CheckedRadioButtonId;

			// Android reports -1 when no button is checked. That case, or a button not found in
			// the activity, returns an empty string.
			if (radioId != -1)
			{
				var radio = ((Activity)_context).FindViewById(radioId);
				if (radio != null)
				{
					return radio.Tag;
				}
			}

			return string.Empty;
		}

		public override void BindCheckedChange(Action disableButton)
		{
		}
	}
}
