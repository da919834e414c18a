/*
 * Hands out the current user's access token. The token comes from the account store while it has
 * not expired; otherwise the refresh token is swapped for a new token set, which is saved back.
 * When the server refuses the refresh (or there is nothing to refresh) the app is logged out
 * through ServiceConfig.LogoutAction and an empty token is returned.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    public class AuthenticationService : BaseService, IAuthenticationService
    {
        private readonly ServiceConfig _serviceConfig;

        // One refresh at a time, so parallel callers do not spend the same refresh token twice.
        private readonly SemaphoreSlim _refreshLock = new SemaphoreSlim(1, 1);

        [Preserve]
        public AuthenticationService(IAccountStoreHelper accountStoreHelper, IAccountClient accountClient, ServiceConfig serviceConfig)
            : base(accountStoreHelper, accountClient)
        {
            _serviceConfig = serviceConfig;
        }

        public async Task<string> GetAuthTokenAsync()
        {
            var username = _serviceConfig.Username;

            var authToken = AccountStoreHelper.GetAuthToken(username);
            if (!String.IsNullOrEmpty(authToken))
            {
                return authToken;
            }

            await _refreshLock.WaitAsync();
            try
            {
                authToken = await RefreshAuthTokenAsync(username);
            }
            finally
            {
                _refreshLock.Release();
            }

            if (authToken == null)
            {
                _serviceConfig.LogoutAction?.Invoke();
                return String.Empty;
            }

            return authToken;
        }

        /// <summary>
        /// Null when there is no refresh token or the server refuses it; empty when the server
        /// cannot be reached, which keeps the account.
        /// </summary>
        private async Task<string> RefreshAuthTokenAsync(string username)
        {
            // Another caller may have refreshed while this one waited.
            var authToken = AccountStoreHelper.GetAuthToken(username);
            if (!String.IsNullOrEmpty(authToken))
            {
                return authToken;
            }

            var refreshToken = AccountStoreHelper.GetRefreshToken(username);
            if (String.IsNullOrEmpty(refreshToken))
            {
                return null;
            }

            try
            {
                var tokenResponse = await AccountClient.GetTokenAsync(refreshToken);
                AccountStoreHelper.UpdateAccountStore(username, tokenResponse.AccessToken, tokenResponse.RefreshToken, tokenResponse.Expires);

                return tokenResponse.AccessToken;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch (HttpRequestException)
            {
                return String.Empty;
            }
        }
    }
}
