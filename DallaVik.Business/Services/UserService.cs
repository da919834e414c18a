/*
 * Manages the single locally stored user record and keeps it in step with the server through the
 * user client. Local edits mark the user unsynced. SyncAsync then either pushes the local profile,
 * interests and consents, or refreshes an already synced user from the server. HasCompletedSetup
 * trusts the local setup flag and asks the server only when that flag is false. The remaining
 * methods read or write single user fields through the repository.
 */
using System;
using System.Linq;
using AutoMapper;
using DallaVik.Business.Config.Models;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using System.Threading.Tasks;
using DallaVik.Business.Models;
using DallaVik.DataAccess.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Business.Services
{
   public class UserService : BaseAuthenticatedService, IUserService
    {
	    /// <summary>
	    /// Not readonly, because HasCompletedSetup replaces it with a newly resolved instance that
	    /// later calls then use.
	    /// </summary>
	    private IUserRepository _userRepository;
	    private readonly IUserClient _userClient;
	    /// <summary>
	    /// Guards only the push branch of SyncAsync; the pull branch does not check it.
	    /// </summary>
	    private bool _isSyncing;

	    [Android.Runtime.Preserve]
        public UserService(
		    IUserRepository userRepository,
		    IUserClient userClient,
		    IAccountStoreHelper accountStoreHelper,
		    IAccountClient accountClient,
		    IAuthenticationService authenticationService,
		    ServiceConfig serviceConfig)
            : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
	        _userRepository = userRepository;
	        _userClient = userClient;
        }
        
        public UserModel GetCurrentUser()
        {
	        return Mapper.Map<UserModel>(_userRepository.Get());
        }

        public void UpdateUser(UserModel userModel)
        {
	        // Clearing IsSynced makes the next SyncAsync push this user instead of overwriting it
	        // with the server profile.
	        userModel.IsSynced = false;
	        _userRepository.UpdateEntity(userModel);
        }

        /// <summary>
        /// Always returns true; the post results decide only whether the user is marked synced.
        /// When offline it does nothing.
        /// </summary>
        public async Task<bool> SyncAsync(string languageCode)
		{
			User user = _userRepository.Get();

			if (CrossConnectivity.Current.IsConnected)
			{
				if(!user.IsSynced)
				{
					if (!_isSyncing)
					{
						// The interest ids and the consent flag are read from the user before any
						// await.
						var interestIds = user.InterestIds.ToList();
						var consented = user.HasOptionalConsented;
						_isSyncing = true;
						try
						{
							ProfileSetupRequest request = Mapper.Map<ProfileSetupRequest>(user);
							var authToken = await AuthenticationService.GetAuthTokenAsync();
							var pushed = await _userClient.PostProfileSetup(authToken, request);

							var interestRequest = new InterestsRequest
							{
								InterestNodeIds = interestIds
							};
						
							authToken = await AuthenticationService.GetAuthTokenAsync();
							// Only the profile and interests posts feed pushed. The two consent
							// calls below do not affect whether the user is marked synced.
							pushed &= await _userClient.PostInterestsAsync(authToken, interestRequest);

							//Sync Consent with server

							await SyncConsent(consented, languageCode);

							//Sync Marketing consent with server
							await SyncMarketingConsent(user.EmailMarketingSubscribed, languageCode);
							if (pushed)
							{
								_userRepository.MarkSynced();
							}
						}
						finally
						{
							_isSyncing = false;
						}

					}
				}
				else // sync user from server if local one is marked as sync
				{
					var authToken = await AuthenticationService.GetAuthTokenAsync();
					ProfileSetupResponse profileSetupResponse = await _userClient.GetProfile(authToken);
					// The server profile carries the local user's Id into UpdateEntity.
					profileSetupResponse.Id = _userRepository.Get().Id;
					_userRepository.UpdateEntity(profileSetupResponse);

					// Interests are pulled and the user marked synced only when the server reports
					// setup complete. Otherwise only the research consent flag is copied locally.
					if (profileSetupResponse.ProfileSetupComplete)
					{
						authToken = await AuthenticationService.GetAuthTokenAsync();
						InterestsResponse interestResponse = await _userClient.GetInterestsAsync(authToken);
						_userRepository.SaveInterests(interestResponse.InterestNodeIds);
						_userRepository.MarkSynced();
					}
					else
					{
						_userRepository.UpdateConsent(profileSetupResponse.DataResearchConsented);
					}
				}
			}

			return true;
		}


        /// <summary>
        /// Returns true from the local flag without any network call. When the flag is false, it
        /// returns false if offline, if no token is available, or if the server says setup is
        /// incomplete. When the server says setup is complete, the server profile is copied onto
        /// the local user before returning true.
        /// </summary>
        public async Task<bool> HasCompletedSetup()
        {
	        User user = _userRepository.Get();
			
	        if (!user.ProfileSetupComplete)
	        {
		        var userId = user.Id;
		        
		        if (CrossConnectivity.Current.IsConnected)
				{
					var authToken = await AuthenticationService.GetAuthTokenAsync();
					if (!string.IsNullOrEmpty(authToken))
					{
						ProfileSetupResponse profileSetupResponse = await _userClient.GetProfile(authToken);

						if (!profileSetupResponse.ProfileSetupComplete)
						{
							return false;
						}

						profileSetupResponse.Id = userId;
						// Swaps the field for a fresh repository resolved from the IoC container,
						// which this and every later call then use.
						_userRepository = IoC.Container.Resolve<IUserRepository>();
						_userRepository.UpdateEntity(profileSetupResponse);
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
	        }
	        else
	        {
		        return true;
	        }
        }

        public void SetAudioGender(bool isMale)
        {
			_userRepository.SetAudioGender(isMale);
        }

        public void SetProfileSetupComplete(bool isComplete)
        {
	        _userRepository.SetProfileSetupComplete(isComplete);
        }
        
        public async Task SyncConsent(bool consented, string languageCode)
        {
	        var consentRequest = new ConsentRequest {
		        Consented = consented
	        };

			var authToken = await AuthenticationService.GetAuthTokenAsync();
	        // The local consent is written before the connectivity check, so offline the local
	        // value changes but the server is not told. The token is still requested when offline.
	        _userRepository.UpdateConsent(consented);

	        if (CrossConnectivity.Current.IsConnected)
	        {
				await _userClient.SetConsent(authToken, languageCode, consentRequest);
	        }
        }

        public async Task SyncMarketingConsent(bool consented, string languageCode)
        {
	        var consentRequest = new MarketingConsentRequest
	        {
		        SubscribeToEmailMarketing = consented
	        };

	        var authToken = await AuthenticationService.GetAuthTokenAsync();
			// Same order as SyncConsent: the local flag is updated first and the server only when
			// connected.
			_userRepository.UpdateMarketingConsent(consented);

			if (CrossConnectivity.Current.IsConnected)
            {
                await _userClient.SetMarketingConsent(authToken, languageCode, consentRequest);
            }
        }

        // Send post setup complete request to server
        public async Task<bool> SetProfileSetupComplete()
        {
	        User user = _userRepository.Get();
	        // Returns true only when online, the local user exists with setup complete, and a
	        // token is available. The server call's outcome is not inspected.
	        if (CrossConnectivity.Current.IsConnected)
	        {
		        if (user?.ProfileSetupComplete == true)
		        {
			        var authToken = await AuthenticationService.GetAuthTokenAsync();
			        if (!string.IsNullOrEmpty(authToken))
			        {
				        await _userClient.SetProfileSetupComplete(authToken);
				        return true;
			        }
		        }
	        }

	        return false;
        }

        public bool IsInRole(EMemberType role)
        {
	        User user = _userRepository.Get();

	        if (user == null)
	        {
		        return false;
	        }

	        // Matches the stored role string against the enum member's name from ToString. Returns
	        // false when no user is stored.
	        return user.Role == role.ToString();
		}

        public bool GetIsDataDisclaimerHidden()
        {
	        User user = _userRepository.Get();

	        // With no stored user, the disclaimer counts as not hidden.
	        if (user == null)
	        {
		        return false;
	        }

	        return user.IsDataDisclaimerHideen;
		}

        public void SetIsDataDisclaimerHidden(bool isHidden)
        {
	        _userRepository.UpdateIsDataDisclaimerHidden(isHidden);
        }

        public void SetQuoteIdHidden(int id)
        {
	        _userRepository.SetQuoteIdHidden(id);
        }
	}
}
