/*
 * Stores Features as a single record: Get returns it, null when none is stored, and
 * SingleOrDefault throws if more than one exists.
 */
using DallaVik.DataAccess.Interfaces;
using System.Linq;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class FeaturesRepository : BaseRepository<Features>, IFeaturesRepository
    {
        public FeaturesRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration)
        {
        }

        public Features Get() => Realm.GetInstance(_realmConfiguration).All<Features>().SingleOrDefault();
    }
}
