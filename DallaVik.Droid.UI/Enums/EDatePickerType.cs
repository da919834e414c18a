/*
 * Selects whether a date picker works with past or future dates.
 */
namespace DallaVik.Droid.UI.Enums
{
    public enum EDatePickerType
    {
        Past,
        Future
    }
}
