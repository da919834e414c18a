using System.Collections.Generic;
using DallaVik.Droid.UI.Interfaces;

namespace DallaVik.Droid.UI.Adapters.MyData
{
    public interface ISwipeableAdapter
    {
        /// <summary>
        /// Get the data set (base class view will be used to watch for changes).
        /// </summary>
        /// <returns> The data set. </returns>
        List<ISwipeToDelete> GetModel();
    }
}
