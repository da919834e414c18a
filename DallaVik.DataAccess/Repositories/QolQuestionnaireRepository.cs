/*
 * Stores QolQuestionnaire objects with only the generic CRUD of the base repository; Preserve
 * keeps the constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class QolQuestionnaireRepository : BaseRepository<QolQuestionnaire>, IQolQuestionnaireRepository
        {
        [Preserve]
        public QolQuestionnaireRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
