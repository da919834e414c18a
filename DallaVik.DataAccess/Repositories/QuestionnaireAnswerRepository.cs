/*
 * Stores QolAnswer objects with only the generic CRUD of the base repository; Preserve keeps the
 * constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class QuestionnaireAnswerRepository : BaseRepository<QolAnswer>, IQolAnswerRepository
        {
        [Preserve]
        public QuestionnaireAnswerRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
