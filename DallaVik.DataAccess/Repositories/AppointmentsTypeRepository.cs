/*
 * Stores AppointmentType objects with only the generic CRUD of the plain base repository; Preserve
 * keeps the constructor from linker stripping.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class AppointmentsTypeRepository : BaseRepository<AppointmentType>, IAppointmentsTypeRepository
        {
        [Preserve]
        public AppointmentsTypeRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
