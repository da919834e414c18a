/*
 * Stores QolQuestion objects with generic CRUD only; Preserve keeps the constructor from linker
 * stripping.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class QolQuestionRepository : BaseRepository<QolQuestion>, IQolQuestionRepository
        {
        [Preserve]
        public QolQuestionRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
