/*
 * Repository for Appointment rows that combines the base and synchronizable repository operations.
 */
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IAppointmentsRepository : IBaseRepository<Appointment>, IBaseSynchronizableRepository<Appointment>
    {
    }
}
