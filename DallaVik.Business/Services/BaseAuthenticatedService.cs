/*
 * Base of the services that call the API with a token: adds the authentication service and the
 * app's ServiceConfig (user, folders and the IoC/logout actions).
 */
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    public abstract class BaseAuthenticatedService : BaseService
    {
        protected IAuthenticationService AuthenticationService { get; }

        protected ServiceConfig Config { get; }

        protected BaseAuthenticatedService(IAccountStoreHelper accountStoreHelper, IAccountClient accountClient,
            IAuthenticationService authenticationService, ServiceConfig serviceConfig) : base(accountStoreHelper, accountClient)
        {
            AuthenticationService = authenticationService;
            Config = serviceConfig;
        }
    }
}
