/*
 * Extends the base repository contract for AccountLink with a parameterless Get that returns one
 * AccountLink.
 */
using DallaVik.DataAccess.Interfaces.Base;
using DallaVik.Data.Entities;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IAccountLinkRepository : IBaseRepository<AccountLink>
    {
        AccountLink Get();
    }
}
