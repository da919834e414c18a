/*
 * The interests a member can choose (pulled from the server) and the member's own choice, which is
 * stored on the local user and pushed by UserService.SyncAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    /// <summary>
    /// Keeps the server's list of possible interests in the local store and reads or writes the ids
    /// the member picked; the base class supplies AuthenticationService.
    /// </summary>
    public class InterestsService : BaseAuthenticatedService, IInterestsService
    {
        private readonly IPossibleInterestsRepository _possibleInterestsRepository;
        private readonly IInterestsClient _interestsClient;
        private readonly IUserRepository _userRepository;

        [Preserve]
        public InterestsService(
            IPossibleInterestsRepository possibleInterestsRepository,
            IInterestsClient interestsClient,
            IUserRepository userRepository,
            IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient,
            IAuthenticationService authenticationService,
            ServiceConfig serviceConfig)
            : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _possibleInterestsRepository = possibleInterestsRepository;
            _interestsClient = interestsClient;
            _userRepository = userRepository;
        }

        /// <summary>
        /// Reads only the local store, mapping each stored PossibleInterest to an InterestModel.
        /// The list reaches the store through SavePossibleInterestsFromServerAsync.
        /// </summary>
        public IEnumerable<InterestModel> GetPossibleInterests()
        {
            return Mapper.Map<IEnumerable<InterestModel>>(_possibleInterestsRepository.GetAll());
        }

        /// <summary>
        /// Writes only to the local user record and makes no server call.
        /// </summary>
        public void SaveInterests(List<int> selectedItemIds)
        {
            _userRepository.SaveInterests(selectedItemIds);
        }

        public async Task SavePossibleInterestsFromServerAsync(string languageCode)
        {
            // With no auth token, the method returns and the stored list is left as it was.
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (!String.IsNullOrEmpty(authToken))
            {
                // The fetch and the mapping both run before anything is deleted. If the call
                // throws, the exception leaves the method and the old list stays.
                var interests = Mapper.Map<IEnumerable<PossibleInterest>>(await _interestsClient.GetPossibleInterests(authToken, languageCode));

                // Clearing first keeps interests the server no longer returns out of the store.
                // AddOrUpdateMany then writes the fresh set.
                _possibleInterestsRepository.DeleteAll();
                _possibleInterestsRepository.AddOrUpdateMany(interests);
            }
        }

        public List<int> GetInterests()
        {
            // Uses the result of Get() directly, so a local user must exist. The ids are copied
            // into a new list.
            return _userRepository.Get().InterestIds.ToList();
        }
    }
}
