/*
 * Lists the two layouts, large or vertical, for mindfulness cards.
 */
namespace DallaVik.Droid.App.Enums
{
    public enum EMindfulnessCardType
    {
        Large,
        Vertical
    }
}
