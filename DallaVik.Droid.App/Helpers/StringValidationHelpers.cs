/*
 * Static checks of an email address and a password against regular expressions.
 */
using System.Text.RegularExpressions;
using DallaVik.Droid.App.Constants;

namespace DallaVik.Droid.App.Helpers
{
    public static class StringValidationHelpers
    {
        private const string EmailPattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        public static bool CheckEmailValidation(string email)
        {
            // Null or empty returns false. Trimming first means surrounding spaces don't fail an
            // otherwise valid address.
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email.Trim(), EmailPattern);
        }

        // A password passes when it meets every rule the register screen shows
        public static bool CheckPasswordValidation(string password)
        {
            // All three patterns must match. Unlike the email check, the password is not trimmed.
            return !string.IsNullOrEmpty(password)
                   && Regex.IsMatch(password, RegexPatterns.MoreThanEightLowercaseUppercaseLetters)
                   && Regex.IsMatch(password, RegexPatterns.SpecialCharacter)
                   && Regex.IsMatch(password, RegexPatterns.Number);
        }
    }
}
