/*
 * Fails an input whose value is empty text or reads "false" in any letter case, so an unchecked
 * boolean counts as missing. A null input passes.
 */
using System;
using DallaVik.Droid.UI.Models.InputModels;

namespace DallaVik.Droid.UI.Attributes.InputValidation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ValidationRequired : BaseValidationAttribute
    {
        public ValidationRequired(string key, int priority, bool disableButton = true) 
            : base(key, priority, disableButton)
        { }


        public override bool IsValid(InputAndError input)
        {
            if (input == null)
                return true;

            // GetValue must return non-null, because ToString is called on it directly.
            var value = input.GetValue().ToString();

            return !string.IsNullOrEmpty(value) && value.ToLowerInvariant() != "false";
        }
    }
}
