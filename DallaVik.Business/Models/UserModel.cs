/*
 * User profile exposed through IIdentifiable's Id: names, email, year of birth kept as a string,
 * gender and role, consent and marketing flags, a voice preference for audio, a sync flag and a
 * hidden quote id.
 */
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models
{
    public class UserModel : IIdentifiable
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string YearOfBirth { get; set; }
        public string Gender { get; set; }
        public bool IsSynced { get; set; }
        public bool MaleAudioGenderPreference { get; set; }
        public bool HasOptionalConsented { get; set; }
        public bool EmailMarketingSubscribed { get; set; }
        public string Role { get; set; }

        public int QuoteIdHidden { get; set; }
    }
}
