/*
 * Member profile state from the service: names, gender, year of birth, role, consent and marketing
 * choices, and whether setup is complete.
 */
using DallaVik.Data.Interfaces;

namespace DallaVik.ServiceAccess.Responses
{
    public class ProfileSetupResponse : IIdentifiable
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool ProfileSetupComplete { get; set; }

        public bool UseMaleAudioModules { get; set; }

        /// <summary>
        /// Holds either the member account Gender, or the carer patients gender
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// The year of birth is a string, not a number, which matches PersonalDetails in the
        /// request.
        /// </summary>
        public string YearOfBirth { get; set; }

        public string Role { get; set; }

        public bool DataResearchConsented { get; set; }

        public bool EmailMarketingSubscribed { get; set; }
    }
}
