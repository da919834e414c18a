/*
 * Contract for repositories whose entities can be flagged as favourite by integer id and listed
 * back as favourites.
 */
using System.Collections.Generic;

namespace DallaVik.DataAccess.Interfaces.Base
{
    public interface IBaseFavouritableRepository<TEntity>
    {
        bool SetIsFavourite(int id, bool isFavourite);

        IEnumerable<TEntity> GetFavourites();
    }
}
