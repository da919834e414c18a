/*
 * Has a single password field whose presence check (priority 2) runs before its strength check
 * (priority 1). The presence check has an empty key, so only the strength message is ever shown.
 * The button starts disabled and the field is bound after it is assigned.
 */
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
	public class ChangePasswordForm : BaseForm
	{
		public ChangePasswordForm(IDictionaryItemService dictionary, TextInputAndError passwordField, Button button, Action removeOtherErrorsAction)
			: base(dictionary, button, removeOtherErrorsAction)
		{
			PasswordField = passwordField;

			SubmitButton.Enabled = false;

			BindInputInteractions();
		}

		[ValidationPasswordStrength("PasswordMinimumMessage", 1, false), ValidationRequired("", 2)]
		public TextInputAndError PasswordField { get; set; }
	}
}
