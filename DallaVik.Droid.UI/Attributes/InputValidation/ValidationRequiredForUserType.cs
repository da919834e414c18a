/*
 * Applies the same empty-or-"false" check as ValidationRequired, but only for users in the given
 * member type. For other users every input passes.
 */
using System;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Models.InputModels;
using Unity;

namespace DallaVik.Droid.UI.Attributes.InputValidation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ValidationRequiredForUserType : BaseValidationAttribute
    {
        private readonly bool _isRequiredForUserType;

        public ValidationRequiredForUserType(EMemberType memberType, string key, int priority, bool disableButton) 
            : base(key, priority, disableButton)
        {
            // The role is resolved from the shared IoC container when the attribute is built. The
            // container must already be initialised, and the result stays fixed for this instance.
            var userService = IoC.Container.Resolve<IUserService>();
            _isRequiredForUserType = userService.IsInRole(memberType);
        }
        
        public override bool IsValid(InputAndError input)
        {
            if (input == null)
                return true;

            var value = input.GetValue().ToString();

            return !_isRequiredForUserType || (!string.IsNullOrEmpty(value) && value.ToLowerInvariant() != "false");
        }
    }
}
