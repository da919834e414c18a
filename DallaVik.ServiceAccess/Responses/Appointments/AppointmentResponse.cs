/*
 * An appointment that carries only node ids for its location and type.
 */
using System;

namespace DallaVik.ServiceAccess.Responses.Appointments
{
    public class AppointmentResponse
    {
        public DateTime AppointmentDate { get; set; }
        public int AppointmentLocationNodeId { get; set; }
        public int AppointmentTypeNodeId { get; set; }
        public int Id { get; set; }
    }
}
