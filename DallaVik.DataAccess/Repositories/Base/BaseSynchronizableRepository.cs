/*
 * Adds sync tracking to the base repository for entities carrying IsSynced, IsDeleted and
 * DateModified. Changes made through SetIsDeleted clear IsSynced, and GetAllUnsyncedData returns
 * every row whose IsSynced is false, which is how pending changes are found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DallaVik.DataAccess.Interfaces.Base;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.DataAccess.Repositories.Base
{
    public abstract class BaseSynchronizableRepository<TEntity> : BaseRepository<TEntity>, IBaseSynchronizableRepository<TEntity>
        where TEntity : RealmObject, IIdentifiable, ISynchronizable
    {
        #region Constructors

        protected BaseSynchronizableRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration)
        {
        }

        #endregion Constructors

        #region Write methods

        /// <summary>
        /// Sets the flag to either value and always stamps DateModified with the current UTC time.
        /// </summary>
        public bool SetIsSynced(int id, bool isSynced)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            var entity = realm.Find<TEntity>(id);

            realm.Write(() =>
            {
                entity.IsSynced = isSynced;
                entity.DateModified = DateTime.UtcNow;
            });

            return true;
        }

        public void SetIsDeleted(int id, bool isDeleted)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            var entity = GetById(id);

            // An unknown id leaves the store untouched; deletion is only flagged, and the row
            // stays stored.
            if (entity != null)
            {
                realm.Write(() =>
                {
                    entity.IsSynced = false;
                    entity.IsDeleted = isDeleted;
                    entity.DateModified = DateTime.UtcNow;
                });
            }
        }

        /// <summary>
        /// Loads all rows into a list and filters them in memory.
        /// </summary>
        public IEnumerable<TEntity> GetAllUnsyncedData() => Realm.GetInstance(_realmConfiguration).All<TEntity>()
            .ToList()
            .Where(a => !a.IsSynced);

        #endregion Write methods
    }
}
