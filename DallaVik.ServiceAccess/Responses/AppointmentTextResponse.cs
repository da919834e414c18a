/*
 * Id and display text pair used for appointment locations and types.
 */
namespace DallaVik.ServiceAccess.Responses
{
    public class AppointmentTextResponse
    {
        public int Id { get; set; }
        public string DisplayText { get; set; }
    }
}
