/*
 * Gender choices; Male is the zero value, so it is the default.
 */
namespace DallaVik.Data.Enum
{
    public enum EGender
    {
        Male,
        Female,
        Other
    }
}
