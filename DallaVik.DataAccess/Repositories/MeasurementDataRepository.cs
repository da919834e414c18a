/*
 * Stores MeasurementData objects with generic CRUD plus sync and soft-delete flags; Preserve keeps
 * the constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class MeasurementDataRepository : BaseSynchronizableRepository<MeasurementData>, IMeasurementDataRepository
        {
        [Preserve]
        public MeasurementDataRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
