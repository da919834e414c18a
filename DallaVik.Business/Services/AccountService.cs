/*
 * Wraps the account web client with local state: login stores the tokens through the account store
 * helper, initialises the config for that user, then creates a local user record if none exists
 * and runs a foreground sync. Calls bound to a token (delete, password change, CSV export, terms)
 * first fetch an auth token from the inherited authentication service and return a fallback value
 * or throw when it is empty. Several methods check connectivity first and pick an offline result
 * instead of calling the server. The user repository and sync service are resolved from the IoC
 * container at call time rather than injected.
 */
using AutoMapper;
using DallaVik.Business.Config;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Requests.Account;
using DallaVik.ServiceAccess.Responses;
using DallaVik.Data.Entities;
using Plugin.Connectivity;
using System;
using System.IO;
using System.Threading.Tasks;
using DallaVik.Business.Config.Models;
using Android.Runtime;
using Unity;

namespace DallaVik.Business.Services
{
    public class AccountService : BaseAuthenticatedService, IAccountService
    {
        private readonly IAccountStoreHelper _accountStoreHelper;
        private readonly IAccountClient _accountClient;
        private readonly IDictionaryItemService _dictionary;

        /// <summary>
        /// Passes the store helper, client and config on to the authenticated base while keeping
        /// its own references for direct use here.
        /// </summary>
        [Preserve]
        public AccountService(IAccountStoreHelper accountStoreHelper, IAccountClient accountClient, IAuthenticationService authenticationService, IDictionaryItemService dictionary, ServiceConfig serviceConfig) : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _accountStoreHelper = accountStoreHelper;
            _accountClient = accountClient;
            _dictionary = dictionary;
        }

        /// <summary>
        /// On a successful response the account is stored, config is initialised for the user id
        /// and SetUpUser runs, in that order, so the sync inside SetUpUser runs after the new
        /// account is stored. On an error response none of this runs, but the raw response is still
        /// mapped, so callers read the error from the returned model.
        /// </summary>
        public async Task<LoginResultModel> LoginAsync(String languageCode, LoginModel loginModel)
        {
	        var apiResponse = await _accountClient.LoginAsync(loginModel.Username, loginModel.Password);
            if (!apiResponse.IsError)
            {
                //This needs to be wrapped in Task to keep the UI in sync as null users will jump to the SignupScreen otherwise
                await Task.Run(async () =>
                {
					// The numeric user id is turned into text for the account store and config,
					// while SetUpUser receives the int form.
					var userId = apiResponse.Response.UserId.ToString();
					_accountStoreHelper.CreateAccount(userId, apiResponse.Response.AccessToken, apiResponse.Response.RefreshToken, apiResponse.Response.Expires);
					Config.InitializeForUserAction(userId);
                    await SetUpUser(languageCode, loginModel.Username, apiResponse.Response.Role, apiResponse.Response.UserId);
                });
            }
            return Mapper.Map<LoginResultModel>(apiResponse);
        }

        /// <summary>
        /// Offline, nothing is deleted and false is returned, so the stored account stays until a
        /// connected logout. Online, the account for the username is removed and config is reset
        /// with InitializeAction.
        /// </summary>
        public async Task<bool> LogoutAsync(string username)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await _accountStoreHelper.DeleteAccountAsync(username);
	            Config.InitializeAction();
                return true;
            }
            return false;
        }

        //We do these calls without awaiting them as it has no impact on the User and we should always let the app continue
        public void LogoutOnApi()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // The token is fetched inside the background task, so this method returns before
                // either the token lookup or the logout call has finished.
                Task.Run(async () =>
                {
                    _accountClient.LogoutAsync(await AuthenticationService.GetAuthTokenAsync());
                });
            }
        }
        
        /// <summary>
        /// Maps the model into the API request and returns the client's result unchanged; no
        /// connectivity or token check is made here.
        /// </summary>
        public async Task<bool> SendForgottenPasswordEmailAsync(String languageCode, ForgottenPasswordModel model)
        {
            var request = Mapper.Map<ForgottenPasswordRequest>(model);
            return await _accountClient.ForgottenPasswordAsync(languageCode, request);
        }

        /// <summary>
        /// Same pattern as the forgotten-password call: the model is mapped to a request and the
        /// client's boolean is passed straight back.
        /// </summary>
        public async Task<bool> RegisterAsync(String languageCode, RegisterModel registerModel)
        {
            var request = Mapper.Map<RegisterRequest>(registerModel);
            return await _accountClient.RegisterAsync(languageCode, request);
        }

        /// <summary>
        /// A user is inserted only when the repository holds none, so a later login leaves the
        /// existing local record untouched. The new record is marked as synced. The foreground sync
        /// runs in both cases, and true is returned once it completes.
        /// </summary>
        private async Task<bool> SetUpUser(string languageCode, string email, string role, int id)
        {
            var repo = IoC.Container.Resolve<IUserRepository>();

            var hasUser = repo.Get() != null;

            if (!hasUser)
            {
                var user = new User
                {
                    EmailAddress = email,
                    Role = role,
                    IsSynced = true, 
                    Id = id
                };

                repo.AddOrUpdate(user);
            }

            var syncService = IoC.Container.Resolve<ISyncService>();

            //Always do a sync on login
            await syncService.ForegroundSync(languageCode);

            return true;
        }

        /// <summary>
        /// Succeeds only when a token exists and the server confirms deletion, after which the
        /// whole local database is deleted. A missing token and a false server result both end in
        /// an UnauthorizedAccessException rather than false, so callers must catch it.
        /// </summary>
        public async Task<bool> DeleteAccount()
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (!String.IsNullOrEmpty(authToken))
            {
                var deleteresult = await _accountClient.DeleteAccount(authToken);
                if (deleteresult)
                {
                    var userRepo = IoC.Container.Resolve<IUserRepository>();
                    userRepo.DeleteDatabase();

                    return true;
                }
            }
            throw new UnauthorizedAccessException("Failed to delete account");
        }

        /// <summary>
        /// Returns false without calling the server when no token is available; otherwise it
        /// returns the client's result.
        /// </summary>
        public async Task<bool> ChangePassword(string newPassword)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (!String.IsNullOrEmpty(authToken))
            {
                return await _accountClient.ChangePassword(authToken, newPassword);
            }
            return false;
        }

        /// <summary>
        /// Returns the path of the written file, or an empty string when there is no token or the
        /// server sends empty content, so callers should test for empty rather than null.
        /// </summary>
        public async Task<string> ExportToCsv(string languageCode)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (!String.IsNullOrEmpty(authToken))
            {
                var exportResult = await _accountClient.ExportToCsv(authToken, languageCode);
                if (!String.IsNullOrEmpty(exportResult))
                {
                    // The name starts with a timestamp in minute, hour, day, month and two-digit
                    // year order, followed by a localised suffix from the dictionary; at 14:05 the
                    // name begins 05_14__.
                    var filepath = Path.Combine(Config.ExternalFilesDirectory, DateTime.Now.ToString("mm_HH__dd_MM_yy_") + _dictionary.Get("ExportFileNameSuffix"));
                    if (!File.Exists(Config.ExternalFilesDirectory))
                    {
                        Directory.CreateDirectory(Config.ExternalFilesDirectory);
                    }

                    // WriteAllText replaces any file already at this path, and two exports within
                    // the same minute produce the same name.
                    File.WriteAllText(filepath, exportResult);

                    return filepath;
                }
            }
            return "";
        }

        /// <summary>
        /// Only a definite server answer can give false: being offline, having an empty token, or
        /// any exception during the check all return true.
        /// </summary>
        public async Task<bool> HasAcceptedLatestTerms(string languageCode)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var authToken = await AuthenticationService.GetAuthTokenAsync();
                    if (!String.IsNullOrEmpty(authToken))
                    {
                        return await _accountClient.HasAcceptedLatestTerms(languageCode, authToken);
                    }
                }
                catch(Exception)
                {
                    return true;
                }
            }
            else
            {
                return true;//we don't want to return false here if they are offline as this will jump them to terms and conditions when they re-start app
            }
	        return true;
        }

        /// <summary>
        /// Unlike the terms check above, every failure path here returns false, and nothing is sent
        /// when offline or without a token. The marketing choice travels in the request body, while
        /// the language and token are passed separately.
        /// </summary>
        public async Task<bool> AcceptLatestTerms(string languageCode, bool AllowEmailMarketing)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                if (!String.IsNullOrEmpty(authToken))
                {
                    var apiRequest = new AcceptTermsRequest
                    {
                        SubscribeToEmailMarketing = AllowEmailMarketing
                    };
                    return await _accountClient.AcceptLatestTerms(languageCode, apiRequest, authToken);
                }
            }
            else
            {
                return false;
            }
            return false;
        }
    }
}
