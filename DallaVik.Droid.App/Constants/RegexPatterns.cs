/*
 * Password-rule patterns: a lowercase and an uppercase letter with eight or more characters, a
 * listed special character, and a digit.
 */
namespace DallaVik.Droid.App.Constants
{
    public static class RegexPatterns
    {
        // Password rules          
        public static string MoreThanEightLowercaseUppercaseLetters = "(?=.*[a-z])(?=.*[A-Z]).{8,}";
        public static string SpecialCharacter = "(?=.*[!@#$&*^%£~|\\/?])";
        public static string Number = ".*[0-9].*";

    }
}
