/*
 * Holds email, password, first name, last name and an over-16 consent checkbox. Email runs its
 * format check before presence, and password runs its strength check before presence, so when both
 * fail the presence message is the one left showing. The button starts disabled and the fields are
 * bound after they are assigned.
 */
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
	public class RegisterForm : BaseForm
	{
		public RegisterForm(IDictionaryItemService dictionary, TextInputAndError emailField, TextInputAndError passwordField, TextInputAndError firstnameField, TextInputAndError lastnameField, CheckBoxAndError over16ConsentField, Button button, Action removeOtherErrorsAction)
			: base(dictionary, button, removeOtherErrorsAction)
		{
			EmailField = emailField;
			PasswordField = passwordField;
			FirstNameField = firstnameField;
			LastNameField = lastnameField;
			Over16ConsentField = over16ConsentField;

			SubmitButton.Enabled = false;

			BindInputInteractions();
		}

		[ValidationRequired("EmailRequiredMessage", 1), ValidationEmail("EmailFormatMessage", 2)]
		public TextInputAndError EmailField { get; set; }

		[ValidationRequired("PasswordRequiredMessage", 1), ValidationPasswordStrength("PasswordMinimumMessage", 2)]
		public TextInputAndError PasswordField { get; set; }

		[ValidationRequired("FirstNameRequiredMessage", 1)]
		public TextInputAndError FirstNameField { get; set; }

		[ValidationRequired("LastNameRequiredMessage", 1)]
		public TextInputAndError LastNameField { get; set; }

		/// <summary>
		/// The key is empty, so a failing consent box disables submit but BaseForm shows no message
		/// for it.
		/// </summary>
		[ValidationRequired("", 1)]
		public CheckBoxAndError Over16ConsentField { get; set; }
	}
}
