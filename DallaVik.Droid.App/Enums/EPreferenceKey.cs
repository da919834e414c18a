/*
 * Preference keys; SharedPreferencesHelper stores each under its member name, so renaming a member
 * orphans its saved value.
 */
namespace DallaVik.Droid.App.Enums
{
    public enum EPreferenceKey
    {
        Username,
        LoggedIn,
        DictionaryCulture,
        UserRole,
        CreateMemberLinkRequest,
        AcceptMemberLink,
        RejectMemberLink,
        Referral
    }
}
