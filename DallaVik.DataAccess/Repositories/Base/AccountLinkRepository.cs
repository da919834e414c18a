/*
 * Realm repository for AccountLink that adds Get, which reads the one stored link.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.Data.Entities;
using System.Linq;
using Realms;

namespace DallaVik.DataAccess.Repositories.Base
{
    public class AccountLinkRepository : BaseRepository<AccountLink>, IAccountLinkRepository
    {
        [Preserve]
        public AccountLinkRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }

        public AccountLink Get()
        {
            // SingleOrDefault returns null when there is no row and throws when there is more than
            // one. For that reason LinkAccountService deletes every row before it adds one.
            return Realm.GetInstance(_realmConfiguration).All<AccountLink>().SingleOrDefault();
        }
    }
}
