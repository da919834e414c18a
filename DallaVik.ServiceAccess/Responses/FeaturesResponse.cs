/*
 * Boolean switches from the service, one for each settings or profile-setup step; a flag missing
 * from the JSON reads as false.
 */
namespace DallaVik.ServiceAccess.Responses
{
    public class FeaturesResponse
    {
        public bool IsSettingsInterestsEnabled { get; set; }
        public bool IsProfileSetupYourDetailsEnabled { get; set; }
        public bool IsProfileSetupInterestsEnabled { get; set; }
        public bool IsProfileSetupQolEnabled { get; set; }
        public bool IsProfileSetupHlqEnabled { get; set; }
        public bool IsProfileSetupLinkAccountEnabled { get; set; }
    }
}
