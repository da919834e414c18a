/*
 * Wraps a CheckBox whose value is its state as the text "True" or "False". Only checked changes
 * are bound, and each one calls the form's callback; the box has no styling or focus behaviour.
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
	public class CheckBoxAndError : InputAndError
	{
		private readonly Context _context;

		public CheckBoxAndError(Activity activity) : base(activity)
		{
			_context = activity;
		}

		public override void BindFocusChange(Action<object, View.FocusChangeEventArgs, InputAndError> action)
		{
		}

		public override void BindTextChange(EventHandler<TextChangedEventArgs> disableButton)
		{
		}

		public override void BindCheckedChange(Action disableButton)
		{
			((CheckBox)Input).CheckedChange += (sender, e) => disableButton();
		}

		public override void ClearFocus()
		{
		}

		public override void SetErrorState()
		{
		}

		public override void SetNormalState()
		{
		}

		/// <summary>
		/// bool.ToString always gives "True" or "False", never empty or null.
		/// </summary>
		public override object GetValue()
		{
			return ((CheckBox)Input).Checked.ToString();
		}
	}
}
