/*
 * The current user: read and updated, synced per language, with setup completion, audio gender,
 * consent and marketing consent, role checks, the data disclaimer flag and hidden quote ids.
 */
using DallaVik.Business.Enum;
using DallaVik.Business.Models;
using System;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IUserService
    {
        UserModel GetCurrentUser();
        void UpdateUser(UserModel userModel);
        Task<bool> SyncAsync(string languageCode);
        Task<bool> HasCompletedSetup();
        void SetAudioGender(bool isMale);
        void SetProfileSetupComplete(bool complete);
        Task SyncConsent(bool consented, string languageCode);
        Task SyncMarketingConsent(bool consented, string languageCode);
        /// <summary>
        /// Unlike the bool overload, takes no flag and is awaited for a success result.
        /// </summary>
        Task<bool> SetProfileSetupComplete();
        /// <summary>
        /// Enum here resolves to the DallaVik.Business.Enum namespace, not System.Enum.
        /// </summary>
        bool IsInRole(Enum.EMemberType role);
        bool GetIsDataDisclaimerHidden();
        void SetIsDataDisclaimerHidden(bool isHidden);
        void SetQuoteIdHidden(int id);
    }
}
