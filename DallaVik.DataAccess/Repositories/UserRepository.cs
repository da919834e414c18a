/*
 * Manages the single stored User: Get returns it through SingleOrDefault, which gives null when no
 * user is stored and throws if several exist. Each setter fetches that user and changes its fields
 * in its own Write transaction. Only MarkSynced and SaveInterests touch IsSynced, and only
 * MarkSynced stamps DateModified. DeleteDatabase empties the whole store.
 */
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class UserRepository : BaseRepository<User>, IUserRepository
        {
        [Preserve]
        public UserRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }

        public User Get()
        {
            var realm = Realm.GetInstance(_realmConfiguration);
            
            return realm.All<User>().SingleOrDefault();
        }

        public void MarkSynced()
        {
            // The user is read before the transaction opens; the change is then applied to that
            // same object inside Write.
            var user = Get();
            
            var realm = Realm.GetInstance(_realmConfiguration);
            
            realm.Write(() =>
            {
                user.IsSynced = true;
                user.DateModified = DateTime.UtcNow;
            });
        }

        public void SaveInterests(List<int> selectedItemIds)
        {
            var user = Get();
            
            var realm = Realm.GetInstance(_realmConfiguration);
            
            realm.Write(() =>
            {
                user.IsSynced = false;
                // Clearing first makes the stored list match the selection exactly: stored 1, 2, 5
                // with selection 2, 3 leaves 2, 3, and duplicates in the selection are kept.
                user.InterestIds.Clear();

                foreach (var id in selectedItemIds)
                {
                    user.InterestIds.Add(id);
                }
            });
        }

        public void SetAudioGender(bool isMale)
        {
            var user = Get();
            
            var realm = Realm.GetInstance(_realmConfiguration);
            realm.Write(() =>
            {
                user.MaleAudioGenderPreference = isMale;
            });
        }

        public void SetProfileSetupComplete(bool isComplete)
        {
            var user = Get();
            
            var realm = Realm.GetInstance(_realmConfiguration);
            realm.Write(() =>
            {
                user.ProfileSetupComplete = isComplete;
            });
        }

        public void DeleteDatabase()
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            realm.Write(() =>
            {
                // RemoveAll with no type argument removes every object of every type in one
                // transaction; the Realm file itself remains.
                realm.RemoveAll();
            });
        }

        public void UpdateConsent(bool consented)
        {
            var user = Get();
            
            Realm.GetInstance(_realmConfiguration).Write(() =>
                {
                    user.HasOptionalConsented = consented;
                });
        }

        public void UpdateMarketingConsent(bool consented)
        {
            var user = Get();

            Realm.GetInstance(_realmConfiguration).Write(() =>
            {
                user.EmailMarketingSubscribed = consented;
            });
        }

        public void UpdateIsDataDisclaimerHidden(bool isHidden)
        {
            var user = Get();

            Realm.GetInstance(_realmConfiguration).Write(() =>
            {
                user.IsDataDisclaimerHideen = isHidden;
            });
        }

        /// <summary>
        /// Only one hidden quote id is stored, so each call replaces the previous one.
        /// </summary>
        public void SetQuoteIdHidden(int id)
        {
            var user = Get();

            Realm.GetInstance(_realmConfiguration).Write(() =>
            {
                user.QuoteIdHidden = id;
            });
        }
    }
}
