/*
 * Profile setup body that nests names, gender and year of birth under a PersonalDetails object.
 */
namespace DallaVik.ServiceAccess.Requests
{
    public class ProfileSetupRequest
    {
        public PersonalDetails PersonalDetails { get; set; }
    }

    public class PersonalDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string YearOfBirth { get; set; }
    }
}
