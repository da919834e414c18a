/*
 * Lists the location and type choices, each as an id and display text.
 */
using System.Collections.Generic;
using DallaVik.ServiceAccess.Responses;

namespace DallaVik.ServiceAccess.Responses.Appointments
{
    public class AppointmentsDataResponse
    {
        public IEnumerable<AppointmentTextResponse> Locations { get; set; }
        public IEnumerable<AppointmentTextResponse> Types { get; set; }
    }
}
