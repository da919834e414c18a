/*
 * Contract for identifiable, synchronisable entities: list the unsynced ones and set their synced
 * or deleted flags by id.
 */
using DallaVik.Data.Interfaces;
using System.Collections.Generic;
using DallaVik.Data.Entities;

namespace DallaVik.DataAccess.Interfaces.Base
{
    public interface IBaseSynchronizableRepository<TEntity> where TEntity : IIdentifiable, ISynchronizable
    {
        IEnumerable<TEntity> GetAllUnsyncedData();
        bool SetIsSynced(int id, bool isSynced);

        /// <summary>
        /// Unlike SetIsSynced, this returns no success flag.
        /// </summary>
        void SetIsDeleted(int id, bool isDeleted);
    }
}
