/*
 * Only the first and last name carry validation attributes. Birth year and gender are found as
 * fields, but with no attributes every validation pass skips them, so they never change the submit
 * button.
 */
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
	public class YourDetailsForm : BaseForm
	{
		public YourDetailsForm(IDictionaryItemService dictionary, TextInputAndError firstnameField, TextInputAndError lastnameField, ValueInputAndError birthYearField, RadioGroupInputAndError genderField, Button button, Action removeOtherErrorsAction)
			: base(dictionary, button, removeOtherErrorsAction)
		{
			FirstNameField = firstnameField;
			LastNameField = lastnameField;
			BirthYearField = birthYearField;
			GenderField = genderField;

			SubmitButton.Enabled = false;

			BindInputInteractions();
		}

		[ValidationRequired("FirstNameRequiredMessage", 1)]
		public TextInputAndError FirstNameField { get; set; }

		[ValidationRequired("LastNameRequiredMessage", 1)]
		public TextInputAndError LastNameField { get; set; }

		/// <summary>
		/// ValueInputAndError binds no events, so changing this value does not revalidate the form.
		/// </summary>
		public ValueInputAndError BirthYearField { get; set; }

		public RadioGroupInputAndError GenderField { get; set; }
	}
}
