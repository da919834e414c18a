/*
 * Stores MeasurementGroup objects and, when all groups are deleted, also removes every Measurement
 * object.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class MeasurementGroupRepository : BaseRepository<MeasurementGroup>, IMeasurementGroupRepository
        {
        [Preserve]
        public MeasurementGroupRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }

        public override bool DeleteAll()
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                // Measurements are removed in their own transaction before the base removes the
                // groups in a second one.
                realm.RemoveAll<Measurement>();
            });

            return base.DeleteAll();
        }
    }
}
