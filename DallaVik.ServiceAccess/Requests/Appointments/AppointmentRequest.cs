/*
 * The appointment date with location and type ids; the insert request builds on this.
 */
using System;

namespace DallaVik.ServiceAccess.Requests.Appointments
{
    public class AppointmentRequest
    {
        public DateTime AppointmentDate { get; set; }
        public int LocationId { get; set; }
        public int TypeId { get; set; }
    }
}
