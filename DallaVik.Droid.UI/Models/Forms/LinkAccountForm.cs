/*
 * Holds a name field and an email field for a link request. It sets both before binding input
 * interactions and starts with submit disabled.
 */
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
    public class LinkAccountForm : BaseForm
    {
        public LinkAccountForm(IDictionaryItemService dictionary, TextInputAndError nameField, TextInputAndError emailField, Button button, Action removeErrorsAction) : base(dictionary, button, removeErrorsAction)
        {
            EmailField = emailField;
            NameField = nameField;

            SubmitButton.Enabled = false;

            BindInputInteractions();
        }

        /// <summary>
        /// The email field carries two rules: required, with order 1 and flag true, and email
        /// format, with order 2 and flag false. Each has its own message key.
        /// </summary>
        [ValidationRequired("EmailRequiredMessage", 1, true)]
        [ValidationEmail("EmailFormatMessage", 2, false)]
        public TextInputAndError EmailField { get; set; }
        
        [ValidationRequired("FirstNameRequiredMessage", 1, true)]
        public TextInputAndError NameField { get; set; }
    }
}
