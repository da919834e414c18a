/*
 * Validates form fields by reflection. Every public property whose type derives from InputAndError
 * counts as a field, and its validation attributes run from the highest Priority down. A failed
 * check shows its dictionary message and the error style, unless errors are hidden, and may
 * disable SubmitButton. Once subclasses call BindInputInteractions, any text or checked change
 * runs a silent full pass that only toggles the button. Losing focus validates that one field with
 * messages.
 */
using Android.Views;
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Models.InputModels;
using System;
using System.Linq;
using System.Reflection;
using DallaVik.Droid.UI.Attributes.InputValidation;

namespace DallaVik.Droid.UI.Models.Forms
{
	public abstract class BaseForm
	{
		private IDictionaryItemService _dictionary;
		/// <summary>
		/// This flag is shared across all fields during one pass. Only the full Validate resets it,
		/// so a single-field pass can keep the button disabled.
		/// </summary>
		private bool _buttonDisabled = false;

		public Button SubmitButton { get; set; }
		private Action _removeOtherErrors { get; set; }

		protected BaseForm(IDictionaryItemService dictionary, Button submitButton, Action removeOtherErrors = null)
		{
			_dictionary = dictionary;
			_removeOtherErrors = removeOtherErrors;
			SubmitButton = submitButton;

			// Clearing focus on submit makes the focused field lose focus, which runs
			// AddErrorOnFocus and shows that field's errors.
			SubmitButton.Click += ClearFocus;
		}

		public bool Validate(bool hideErrors = false)
		{
			_buttonDisabled = false;
			var valid = true;

			var properties = GetType().GetProperties().Where(a => a.PropertyType.BaseType == typeof(InputAndError));

			foreach (var property in properties)
			{
				valid = Validate(valid, hideErrors, property);
			}

			return valid;
		}

		public bool Validate(bool valid, bool hideErrors, PropertyInfo property)
		{
			var attributes = property.GetCustomAttributes(false);

			var input = (InputAndError)property.GetValue(this);

			// Each attribute is cast to BaseValidationAttribute, so every attribute on a field
			// property must derive from it. For example, with Required at priority 1 and Email at
			// priority 2, Email runs first; if both fail, Required's message is the one left
			// showing.
			var sortedAttributes = attributes.OrderByDescending(a => ((BaseValidationAttribute)a).Priority);

			foreach (var attr in sortedAttributes)
			{
				BaseValidationAttribute validationAttribute = attr as BaseValidationAttribute;

				if (property.PropertyType.BaseType == typeof(InputAndError))
				{
					var dictionaryKey = validationAttribute.DictionaryKey;

					if (!validationAttribute.IsValid(input))
					{
						// With an empty dictionary key the check still fails the form, but no
						// message or error style is shown.
						if (!hideErrors && input != null && !string.IsNullOrEmpty(dictionaryKey))
						{
							input.ShowErrorMessage(_dictionary.Get(dictionaryKey));
							input.SetErrorState();
						}

						valid = false;
						_buttonDisabled |= validationAttribute.DisableButton;
					}
				}

				if (valid && input != null)
				{
					input.HideErrorMessage();
					input.SetNormalState();
				}
				SubmitButton.Enabled = !_buttonDisabled;
			}

			return valid;
		}

		public void AddErrorOnFocus(object sender, View.FocusChangeEventArgs e, InputAndError layout)
		{
			if (!e.HasFocus)
			{
				var properties = GetType().GetProperties()
					.Where(a => a.PropertyType.IsSubclassOf(typeof(InputAndError)));

				foreach (var property in properties)
				{
					var inputLayout = (InputAndError)property.GetValue(this);
					if (layout == inputLayout)
					{
						Validate(false, false, property);
					}
				}
			}
			else
			{
				// Gaining focus clears this field's error and calls the optional removeOtherErrors
				// action.
				layout.HideErrorMessage();
				layout.SetNormalState();
				_removeOtherErrors?.Invoke();
			}
		}

		protected void BindInputInteractions()
		{
			foreach (var property in GetType().GetProperties())
			{
				if (property.PropertyType.IsSubclassOf(typeof(InputAndError)))
				{
					var inputError = property.GetValue(this) as InputAndError;
					if (inputError == null)
					{
						continue;
					}

					inputError.BindFocusChange(AddErrorOnFocus);
					inputError.BindTextChange(ValidateWithoutErrors);
					inputError.BindCheckedChange(ValidateWithoutErrors);
				}
			}
		}

		protected void ClearFocus(object sender, EventArgs e)
		{
			foreach (var property in GetType().GetProperties())
			{
				if (property.PropertyType.IsSubclassOf(typeof(InputAndError)))
				{
					var inputError = property.GetValue(this) as InputAndError;
					inputError?.ClearFocus();
				}
			}
		}

		/// <summary>
		/// The parameterless overload and the EventHandler overload let the same silent validation
		/// be bound to checked changes and to text changes.
		/// </summary>
		private void ValidateWithoutErrors()
		{
			Validate(true);
		}

		private void ValidateWithoutErrors(object sender, EventArgs e)
		{
			Validate(true);
		}
	}
}
