/*
 * Adds favouriting to synchronizable repositories: SetIsFavourite changes the flag and its
 * timestamp and marks the row unsynced, and GetFavourites lists favourited rows newest first.
 */
using DallaVik.DataAccess.Interfaces.Base;
using DallaVik.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace DallaVik.DataAccess.Repositories.Base
{
    public abstract class BaseFavouritableRepository<TEntity> : BaseSynchronizableRepository<TEntity>, IBaseFavouritableRepository<TEntity>
        where TEntity : RealmObject, IFavouritable, IIdentifiable, ISynchronizable
    {
        protected BaseFavouritableRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration)
        {
        }

        public bool SetIsFavourite(int id, bool isFavourite)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            var entity = realm.Find<TEntity>(id);

            realm.Write(() =>
            {
                entity.IsFavourite = isFavourite;

                // DateFavourited records the moment of favouriting and is cleared on
                // unfavouriting, so through this method it holds a value only while IsFavourite is
                // true.
                if (isFavourite)
                {
                    entity.DateFavourited = DateTime.UtcNow;
                }
                else
                {
                    entity.DateFavourited = null;
                }

                entity.DateModified = DateTime.UtcNow;
                // Clearing IsSynced lets GetAllUnsyncedData pick up the change.
                entity.IsSynced = false;
            });

            return true;
        }

        /// <summary>
        /// All rows are loaded into a list, then filtered and sorted in memory; favourites set at
        /// 10:00 and 12:00 come back with the 12:00 one first.
        /// </summary>
        public IEnumerable<TEntity> GetFavourites() =>
            Realm.GetInstance(_realmConfiguration)
                .All<TEntity>()
                .ToList()
                .Where(a => a.IsFavourite)
                .OrderByDescending(a => a.DateFavourited);
    }
}
