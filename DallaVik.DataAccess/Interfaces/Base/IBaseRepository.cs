/*
 * Generic persistence contract for Realm objects that carry an identity: single and bulk
 * add-or-update, deletes, lookup by id, listing, an existence check, and mapping a model onto a
 * stored entity.
 */
using System.Collections.Generic;
using DallaVik.Data.Entities;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.DataAccess.Interfaces.Base
{
    public interface IBaseRepository<TEntity>
        where TEntity : RealmObject, IIdentifiable
    {
        void AddOrUpdateMany(IEnumerable<TEntity> entities);
        TEntity AddOrUpdate(TEntity entity);

        bool Delete(TEntity entity);

        bool DeleteByApiId(int id);

        bool DeleteAll();

        TEntity GetById(int id);

        IEnumerable<TEntity> GetAll();

        bool Any();

        /// <summary>
        /// Accepts any identifiable model type rather than the entity itself and returns the entity
        /// type.
        /// </summary>
        TEntity UpdateEntity<TModel>(TModel model) where TModel : IIdentifiable;
    }
}
