/*
 * Stores AppointmentLocation objects through the plain base repository, so only generic CRUD
 * applies and there are no sync flags; Preserve keeps the constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class AppointmentsLocationRepository : BaseRepository<AppointmentLocation>, IAppointmentsLocationRepository
        {
        [Preserve]
        public AppointmentsLocationRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
