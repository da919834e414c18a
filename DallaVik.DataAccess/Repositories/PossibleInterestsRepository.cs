/*
 * Stores PossibleInterest objects with only the generic CRUD of the plain base repository;
 * Preserve keeps the constructor through linking.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class PossibleInterestsRepository : BaseRepository<PossibleInterest>, IPossibleInterestsRepository
        {
        [Preserve]
        public PossibleInterestsRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }
    }
}
