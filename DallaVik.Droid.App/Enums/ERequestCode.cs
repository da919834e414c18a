/*
 * Request codes; its single member, TermsAndConditions, has the value zero.
 */
namespace DallaVik.Droid.App.Enums
{
    public enum ERequestCode
    {
        TermsAndConditions
    }
}
