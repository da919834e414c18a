/*
 * Checks an input as an email address through StringValidationHelpers. A null input passes, and so
 * does an empty value, so only a filled-in value that the helper rejects fails.
 */
using System;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Models.InputModels;

namespace DallaVik.Droid.UI.Attributes.InputValidation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ValidationEmail : BaseValidationAttribute
    {
        public ValidationEmail(string key, int priority, bool disableButton = true) 
            : base(key, priority, disableButton)
        { }


        public override bool IsValid(InputAndError input)
        {
            if (input == null)
                return true;

            // The cast needs the value to be a string or null; any other type throws.
            var value = (string)input.GetValue();

            return string.IsNullOrEmpty(value) || StringValidationHelpers.CheckEmailValidation(value);
        }
    }
}
