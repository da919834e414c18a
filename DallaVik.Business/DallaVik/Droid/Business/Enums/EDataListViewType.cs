/*
 * Two kinds of list row: a header or a data entry.
 */
namespace DallaVik.Droid.Business.Enums
{
    public enum EDataListViewType
    {
        Header,
        Data
    }
}
