/*
 * An appointment whose location and type are resolved to id and display text pairs.
 */
using System;

namespace DallaVik.ServiceAccess.Responses.Appointments
{
    public class AllAppointmentResponse
    {
        public int Id { get; set; }
        public DateTime AppointmentDate { get; set; }
        public AppointmentTextResponse AppointmentLocation { get; set; }
        public AppointmentTextResponse AppointmentType { get; set; }
    }
}
