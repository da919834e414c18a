/*
 * Distinguishes quote cards that show a date from those that don't.
 */
namespace DallaVik.Droid.App.Enums
{
    public enum EQuoteCardType
    {
        EDateCard,
        ENoDateCard
    }
}
