/*
 * Stores QolQuestionSection objects with only the generic CRUD of the base repository; Preserve
 * keeps the constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class QolQuestionSectionRepository : BaseRepository<QolQuestionSection>, IQolQuestionSectionRepository
        {
        [Preserve]
        public QolQuestionSectionRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
