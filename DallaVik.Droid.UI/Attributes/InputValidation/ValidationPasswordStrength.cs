/*
 * Checks an input's value as a password through StringValidationHelpers. A null input passes. An
 * empty or null value goes to the helper unchanged, so the helper's rules decide whether it
 * passes.
 */
using System;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Models.InputModels;

namespace DallaVik.Droid.UI.Attributes.InputValidation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ValidationPasswordStrength : BaseValidationAttribute
    {
        public ValidationPasswordStrength(string key, int priority, bool disableButton = true) 
            : base(key, priority, disableButton)
        { }


        public override bool IsValid(InputAndError input)
        {
            return input == null || StringValidationHelpers.CheckPasswordValidation((string)input.GetValue());
        }
    }
}
