/*
 * The link between a carer's and a patient's account. The server keeps the member's latest link;
 * a pull replaces the single stored row with it (or clears it when there is none). Every change is
 * sent to the server and followed by a pull, so both sides read the same state.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Data.Entities;
using DallaVik.Data.Enum;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests.LinkAccount;

namespace DallaVik.Business.Services
{
    public class LinkAccountService : BaseAuthenticatedService, ILinkAccountService
    {
        private readonly ILinkAccountClient _linkAccountClient;
        private readonly IAccountLinkRepository _accountLinkRepository;
        private readonly IUserRepository _userRepository;

        [Preserve]
        public LinkAccountService(
            ILinkAccountClient linkAccountClient,
            IAccountLinkRepository accountLinkRepository,
            IUserRepository userRepository,
            IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient,
            IAuthenticationService authenticationService,
            ServiceConfig serviceConfig)
            : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _linkAccountClient = linkAccountClient;
            _accountLinkRepository = accountLinkRepository;
            _userRepository = userRepository;
        }

        public async Task<bool> PullFromServerAsync()
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (String.IsNullOrEmpty(authToken))
            {
                return false;
            }

            AccountLink accountLink;
            try
            {
                accountLink = Mapper.Map<AccountLink>(await _linkAccountClient.GetLinks(authToken));
            }
            catch (Exception)
            {
                return false;
            }

            // Get() reads the single row, so the old one goes first.
            _accountLinkRepository.DeleteAll();
            if (accountLink != null)
            {
                _accountLinkRepository.AddOrUpdate(accountLink);
            }

            return true;
        }

        /// <summary>
        /// Null when there is no link. Only the approving side decides on a pending link, and a
        /// carer enters data once the link is approved or the patient is a pseudo member.
        /// </summary>
        public LinkAccountModel Get()
        {
            var accountLink = _accountLinkRepository.Get();
            if (accountLink == null)
            {
                return null;
            }

            var user = _userRepository.Get();
            var model = Mapper.Map<LinkAccountModel>(accountLink);
            model.IsMemberRequesting = user != null && accountLink.MemberRequestingId == user.Id;
            model.IsDataEntryEnabled = user?.Role != EMemberType.Carer.ToString()
                || model.ApprovalStatus == EApprovalStatus.Approved
                || accountLink.OtherPartyIsPseudoMember;

            return model;
        }

        public async Task<bool> CreateLink(string languageCode, CreateLinkRequest request)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            return !String.IsNullOrEmpty(authToken)
                && await PulledAfter(await _linkAccountClient.CreateLink(languageCode, authToken, request));
        }

        public async Task<bool> DeleteLink(string id)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            return !String.IsNullOrEmpty(authToken)
                && await PulledAfter(await _linkAccountClient.DeleteLink(id, authToken));
        }

        public async Task<bool> ApproveLink(string languageCode, string id)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            return !String.IsNullOrEmpty(authToken)
                && await PulledAfter(await _linkAccountClient.ApproveLink(languageCode, id, authToken));
        }

        public async Task<bool> DeclineLink(string languageCode, string id)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            return !String.IsNullOrEmpty(authToken)
                && await PulledAfter(await _linkAccountClient.DeclineLink(languageCode, id, authToken));
        }

        public async Task<bool> SetRejectedBannerShown(string id)
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            return !String.IsNullOrEmpty(authToken)
                && await PulledAfter(await _linkAccountClient.SetRejectedBannerShown(id, authToken));
        }

        // Refreshes the stored link after a successful change; returns the change's result.
        private async Task<bool> PulledAfter(bool succeeded)
        {
            if (succeeded)
            {
                await PullFromServerAsync();
            }

            return succeeded;
        }
    }
}
