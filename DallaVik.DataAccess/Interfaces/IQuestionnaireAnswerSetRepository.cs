/*
 * Repository for QolAnswerSet entities with sync support that adds listing and deleting by
 * questionnaire id and reading the last submitted date.
 */
using System;
using System.Collections.Generic;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IQuestionnaireAnswerSetRepository : IBaseRepository<QolAnswerSet>, IBaseSynchronizableRepository<QolAnswerSet>
    {
        IEnumerable<QolAnswerSet> GetByQuestionnaireId(int id);
        void DeleteByQuestionnaireId(int questionnaireId);
        /// <summary>
        /// The return is nullable, so callers must handle a missing date.
        /// </summary>
        DateTimeOffset? GetLastSubmittedDate(int id);
    }
}
