/*
 * Article repository that combines the storage, favourites and sync contracts, and adds a
 * parameterless reset of recommendations and a per-id recommended flag.
 */
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IArticleRepository : IBaseRepository<Article>, IBaseFavouritableRepository<Article>, IBaseSynchronizableRepository<Article>
    {
        void ResetRecommended();
        void MarkRecommended(int id, bool isRecommended);
    }
}
