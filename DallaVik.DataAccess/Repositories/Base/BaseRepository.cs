/*
 * Generic Realm-backed storage for entities keyed by an integer Id. Each public method opens a
 * Realm instance from the shared configuration, and every change happens inside a Write
 * transaction. The private AddOrUpdate runs inside a transaction its caller already opened, which
 * lets AddOrUpdateMany store a whole batch in one. Reads return objects straight from Realm, and
 * GetAll returns the live collection rather than a list.
 */
using DallaVik.DataAccess.Interfaces.Base;
using DallaVik.Data.Interfaces;
using Realms;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;

namespace DallaVik.DataAccess.Repositories.Base
{
    public abstract class BaseRepository<TEntity> : IBaseRepository<TEntity>
        where TEntity : RealmObject, IIdentifiable
    {
        #region Fields

        /// <summary>
        /// Shared with subclasses, which open their own instances from it.
        /// </summary>
        protected readonly RealmConfiguration _realmConfiguration;

        #endregion Fields

        #region Constructors

        protected BaseRepository(RealmConfiguration realmConfiguration)
        {
            _realmConfiguration = realmConfiguration;
        }

        #endregion Constructors

        #region Write methods

        public void AddOrUpdateMany(IEnumerable<TEntity> entities)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            // One transaction covers the whole batch, so either all entities are stored or none
            // are.
            realm.Write(() =>
            {
                foreach (var entity in entities)
                    AddOrUpdate(realm, entity);
            });
        }

        public TEntity AddOrUpdate(TEntity entity)
        {
            TEntity value = null;
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                value = AddOrUpdate(realm, entity);
            });

            return value;
        }

        private TEntity AddOrUpdate(Realm realm, TEntity entity)
        {
            // An Id of 0 marks an unsaved entity that needs a generated key.
            var isNew = entity.Id == 0;
            var existing = false;

            if (isNew)
            {
                if (realm.All<TEntity>().Any())
                {
                    // The new key is one more than the highest stored Id: stored Ids 3 and 7 give
                    // 8, while an empty set gives 1.
                    var last = realm.All<TEntity>().ToList().OrderBy(a => a.Id).LastOrDefault();
                    entity.Id = last.Id + 1;
                }
                else
                {
                    entity.Id = 1;
                }
            }
            else
            {
                // For a caller-supplied Id, update mode is used only when a row with that key
                // already exists; otherwise the entity is inserted as new.
                existing = realm.Find<TEntity>(entity.Id) != null;
            }

            realm.Add(entity, existing);

            return entity;
        }

        public bool Delete(TEntity entity)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                realm.Remove(entity);
            });

            return true;
        }

        /// <summary>
        /// Looks the entity up by primary key and removes it through Delete.
        /// </summary>
        public bool DeleteByApiId(int id)
        {
            var data = Realm.GetInstance(_realmConfiguration).Find<TEntity>(id);
            return Delete(data);
        }

        public TEntity GetById(int id) => Realm.GetInstance(_realmConfiguration).Find<TEntity>(id);

        public IEnumerable<TEntity> GetAll() => Realm.GetInstance(_realmConfiguration).All<TEntity>();

        /// <summary>
        /// Overridden where related objects must be removed too, as in MeasurementGroupRepository.
        /// </summary>
        public virtual bool DeleteAll()
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                realm.RemoveAll<TEntity>();
            });

            return true;
        }

        public bool Any() => Realm.GetInstance(_realmConfiguration).All<TEntity>().Any();

        public virtual TEntity UpdateEntity<TModel>(TModel model) where TModel : IIdentifiable
        {
            var realm = Realm.GetInstance(_realmConfiguration);
            var current = realm.Find<TEntity>(model.Id);

            realm.Write(() =>
            {
                // Mapping onto the stored object happens inside the transaction because Realm
                // allows changes to stored objects only there.
                current = Mapper.Map(model, current);
                realm.Add(current, update: true);
            });
            return current;
        }

        #endregion Write methods
    }
}
