/*
 * Declares the member-profile contract that UserClient implements. The write methods return true
 * only for a success status, while GetProfile and GetInterestsAsync throw on a failed status
 * instead of returning null.
 */
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IUserClient
    {
        Task<bool> PostProfileSetup(string authToken, ProfileSetupRequest request);

        Task<ProfileSetupResponse> GetProfile(string authToken);

        Task<bool> PostInterestsAsync(string authToken, InterestsRequest request);

        Task<InterestsResponse> GetInterestsAsync(string authToken);

        Task<bool> SetConsent(string authToken, string languageCode, ConsentRequest request);

        Task<bool> SetMarketingConsent(string authToken, string languageCode, MarketingConsentRequest request);

        Task<bool> SetProfileSetupComplete(string authToken);
    }
}
