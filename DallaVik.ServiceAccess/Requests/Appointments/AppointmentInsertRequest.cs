/*
 * An appointment request with an added Id field.
 */
namespace DallaVik.ServiceAccess.Requests.Appointments
{
    public class AppointmentInsertRequest : AppointmentRequest
    {
        public int Id { get; set; }
    }
}
