/*
 * Repository for QolQuestionSection rows that adds nothing to the base operations.
 */
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IQolQuestionSectionRepository : IBaseRepository<QolQuestionSection>
    {
    }
}
