/*
 * User repository centred on one user fetched by a parameterless Get, with setters for audio
 * gender, interests, profile completion, consents, hidden items, sync marking and database
 * deletion.
 */
using System.Collections.Generic;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IUserRepository : IBaseRepository<User>
    {
        User Get();

        void SetAudioGender(bool isMale);

        void MarkSynced();

        /// <summary>
        /// Takes the selected ids as a concrete List rather than an IEnumerable.
        /// </summary>
        void SaveInterests(List<int> selectedItemIds);

        void SetProfileSetupComplete(bool isComplete);

        void DeleteDatabase();

        void UpdateConsent(bool consented);

        void UpdateIsDataDisclaimerHidden(bool isHidden);

        void SetQuoteIdHidden(int id);

        void UpdateMarketingConsent(bool consented);
    }
}
