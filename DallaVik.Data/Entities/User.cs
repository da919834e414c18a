/*
 * Realm-persisted user profile holding identity, sync-tracking state and profile preferences.
 * Properties marked Ignored are not written to the database, so IsDeleted and ApiId reset whenever
 * the object is read back.
 */
using System;
using System.Collections.Generic;
using Realms;
using DallaVik.Data.Interfaces;

namespace DallaVik.Data.Entities
{
    public class User : RealmObject, IIdentifiable, ISynchronizable
    {
        /// <summary>
        /// Realm keys stored users by Id, so each stored user needs a distinct value.
        /// </summary>
        [PrimaryKey, Preserve]
        public int Id { get; set; }

        [Preserve]
        public bool MaleAudioGenderPreference { get; set; }

        [Preserve]
        public string FirstName { get; set; }

        [Preserve]
        public string LastName { get; set; }

        [Preserve]
        public string EmailAddress { get; set; }

        [Preserve]
        public string Gender { get; set; }

        [Preserve]
        public string YearOfBirth { get; set; }

        [Preserve]
        public DateTimeOffset DateModified { get; set; }

        [Preserve]
        public bool IsSynced { get; set; }

        [Preserve]
        public bool ProfileSetupComplete { get; set; }

        [Preserve]
        public bool HasOptionalConsented { get; set; }

        [Preserve]
        public bool EmailMarketingSubscribed { get; set; }

        /// <summary>
        /// This list has only a getter and Realm supplies it, so callers add or remove interest ids
        /// inside a write rather than assigning a new list.
        /// </summary>
        [Preserve]
        public IList<int> InterestIds { get; }

        [Ignored]
        public bool IsDeleted { get; set; }

        [Ignored]
        public int? ApiId { get; set; }

        [Preserve]
        public string Role { get; set; }

        [Preserve]
        public bool IsDataDisclaimerHideen { get; set; }

        [Preserve]
        public int QuoteIdHidden { get; set; }

        [Preserve]
        public User()
        {
        }
    }
}
