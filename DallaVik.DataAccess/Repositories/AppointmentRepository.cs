/*
 * Stores Appointment objects in the configured Realm, inheriting CRUD plus the sync and
 * soft-delete flags of the synchronizable base; Preserve keeps the constructor from being stripped
 * by the linker.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class AppointmentRepository : BaseSynchronizableRepository<Appointment>, IAppointmentsRepository
    {
        [Preserve]
        public AppointmentRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration)
        {
        }
    }
}
