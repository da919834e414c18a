/*
 * Stores Article objects with the favourite and sync handling of its base, and adds a recommended
 * flag that can be cleared on every article at once or set on a single article.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.Data.Entities;
using Realms;
using System.Linq;

namespace DallaVik.DataAccess.Repositories.Base
{
    public class ArticleRepository : BaseFavouritableRepository<Article>, IArticleRepository
    {
        [Preserve]
        public ArticleRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration)
        {
        }

        public void ResetRecommended()
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            var entities = realm.All<Article>();

            // Every article is cleared inside one transaction, so the reset commits all or
            // nothing.
            realm.Write(() =>
            {
                foreach (var entity in entities)
                {
                    entity.IsRecommended = false;
                }
            });
        }

        /// <summary>
        /// Sets only the flag; unlike favouriting, it leaves DateModified and IsSynced untouched.
        /// </summary>
        public void MarkRecommended(int id, bool isRecommended)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            var entity = realm.Find<Article>(id);

            realm.Write(() =>
            {
                entity.IsRecommended = isRecommended;
            });
        }
    }
}
