/*
 * Lets a list item expose its id and its row kind.
 */
using DallaVik.Droid.Business.Enums;

namespace DallaVik.Droid.UI.Interfaces
{
    public interface ISwipeToDelete
    {
        int Id { get; set; }

        EDataListViewType ViewType { get; set; }
    }
}
