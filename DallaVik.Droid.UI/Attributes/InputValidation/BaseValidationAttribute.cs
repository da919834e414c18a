/*
 * Describes a validation rule that can be placed once on a property. Each rule carries a
 * dictionary key, a priority and a flag for disabling a button, all set through the constructor.
 * Subclasses supply the pass or fail check for an InputAndError.
 */
using System;
using DallaVik.Droid.UI.Models.InputModels;

namespace DallaVik.Droid.UI.Attributes.InputValidation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public abstract class BaseValidationAttribute : Attribute
    {
        public string DictionaryKey { get; set; }
        public int Priority { get; set; }
        public bool DisableButton { get; set; }
        
        protected BaseValidationAttribute(string key, int priority, bool disableButton)
        {
            DictionaryKey = key;
            Priority = priority;
            DisableButton = disableButton;
        }

        public abstract bool IsValid(InputAndError input);
    }
}
