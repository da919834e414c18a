/*
 * Repository for PossibleInterest rows that adds nothing to the base operations.
 */
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IPossibleInterestsRepository : IBaseRepository<PossibleInterest>
    {
    }
}
