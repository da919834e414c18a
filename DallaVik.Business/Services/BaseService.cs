/*
 * Base of every service: holds the account store helper and the account client.
 */
using DallaVik.Business.Interfaces;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    public abstract class BaseService
    {
        protected IAccountStoreHelper AccountStoreHelper { get; }

        protected IAccountClient AccountClient { get; }

        protected BaseService(IAccountStoreHelper accountStoreHelper, IAccountClient accountClient)
        {
            AccountStoreHelper = accountStoreHelper;
            AccountClient = accountClient;
        }
    }
}
