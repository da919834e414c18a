/*
 * Feature switches for settings interests, every EProfileSetupStep, birth year and gender;
 * PullFromServerAsync fetches them from the server and returns a success flag.
 */
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IFeaturesService
    {
        bool IsSettingsInterestsEnabled();
        bool IsProfileSetupInterestsEnabled();
        bool IsProfileSetupYourDetailsEnabled();
        bool IsProfileSetupQolEnabled();
        bool IsProfileSetupHlqEnabled();
        bool IsProfileSetupAddPatientEnabled();
        bool IsBirthYearEnabled();
        bool IsGenderEnabled();
        Task<bool> PullFromServerAsync();
    }
}
