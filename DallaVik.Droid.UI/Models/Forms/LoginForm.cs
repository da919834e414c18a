/*
 * Holds an email field, checked for format and then presence, and a password field checked only
 * for presence. The button starts disabled. BindInputInteractions must follow the property
 * assignments, because it finds fields by reflection and skips any that are still null.
 */
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
	public class LoginForm : BaseForm
	{
		public LoginForm(IDictionaryItemService dictionary, TextInputAndError emailField, TextInputAndError passwordField, Button button, Action removeOtherErrorsAction)
			: base(dictionary, button, removeOtherErrorsAction)
		{
			EmailField = emailField;
			PasswordField = passwordField;

			SubmitButton.Enabled = false;

			BindInputInteractions();
		}

		[ValidationRequired("EmailRequiredMessage", 1), ValidationEmail("EmailFormatMessage", 2)]
		public TextInputAndError EmailField { get; set; }


		[ValidationRequired("PasswordRequiredMessage", 1)]
		public TextInputAndError PasswordField { get; set; }
	}
}
