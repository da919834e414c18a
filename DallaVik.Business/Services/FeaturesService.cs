/*
 * Feature switches for the settings and profile-setup steps, pulled from the server into a single
 * stored row. A switch reads false until the first pull. Birth year and gender have no switch on
 * the server and are always shown.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    public class FeaturesService : BaseAuthenticatedService, IFeaturesService
    {
        private readonly IFeaturesClient _featuresClient;
        private readonly IFeaturesRepository _featuresRepository;

        [Preserve]
        public FeaturesService(
            IFeaturesClient featuresClient,
            IFeaturesRepository featuresRepository,
            IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient,
            IAuthenticationService authenticationService,
            ServiceConfig serviceConfig)
            : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _featuresClient = featuresClient;
            _featuresRepository = featuresRepository;
        }

        public bool IsSettingsInterestsEnabled() => _featuresRepository.Get()?.IsSettingsInterestsEnabled ?? false;

        public bool IsProfileSetupInterestsEnabled() => _featuresRepository.Get()?.IsProfileSetupInterestsEnabled ?? false;

        public bool IsProfileSetupYourDetailsEnabled() => _featuresRepository.Get()?.IsProfileSetupYourDetailsEnabled ?? false;

        public bool IsProfileSetupQolEnabled() => _featuresRepository.Get()?.IsProfileSetupQolEnabled ?? false;

        public bool IsProfileSetupHlqEnabled() => _featuresRepository.Get()?.IsProfileSetupHlqEnabled ?? false;

        public bool IsProfileSetupAddPatientEnabled() => _featuresRepository.Get()?.IsProfileSetupLinkAccountEnabled ?? false;

        public bool IsBirthYearEnabled() => true;

        public bool IsGenderEnabled() => true;

        public async Task<bool> PullFromServerAsync()
        {
            var authToken = await AuthenticationService.GetAuthTokenAsync();
            if (String.IsNullOrEmpty(authToken))
            {
                return false;
            }

            var features = Mapper.Map<Features>(await _featuresClient.Get(authToken));

            // Get() reads the single row, so the old one goes first.
            _featuresRepository.DeleteAll();
            _featuresRepository.AddOrUpdate(features);

            return true;
        }
    }
}
