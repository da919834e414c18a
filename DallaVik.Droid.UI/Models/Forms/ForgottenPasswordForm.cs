/*
 * Has a single email field that is checked for format first (priority 2) and then for presence
 * (priority 1). Submit starts disabled until a text change runs validation. BindInputInteractions
 * runs last because it reads the just-assigned property by reflection.
 */
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
	public class ForgottenPasswordForm : BaseForm
	{
		public ForgottenPasswordForm(IDictionaryItemService dictionary, TextInputAndError emailField, Button button, Action removeOtherErrorsAction)
			: base(dictionary, button, removeOtherErrorsAction)
		{
			EmailField = emailField;

			SubmitButton.Enabled = false;

			BindInputInteractions();
		}

		[ValidationRequired("EmailRequiredMessage", 1), ValidationEmail("EmailFormatMessage", 2)]
		public TextInputAndError EmailField { get; set; }
	}
}
