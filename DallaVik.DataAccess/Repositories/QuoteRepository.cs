/*
 * Stores Quote objects with the favouriting, favourite listing and sync flags of the favouritable
 * base; Preserve keeps the constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class QuoteRepository : BaseFavouritableRepository<Quote>, IQuoteRepository
        {
        [Preserve]
        public QuoteRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
