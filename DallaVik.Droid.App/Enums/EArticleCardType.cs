/*
 * Lists the two layouts, large or vertical, for article cards.
 */
namespace DallaVik.Droid.App.Enums
{
    public enum EArticleCardType
    {
        Large,
        Vertical
    }
}
