/*
 * Id-to-name pairs listing the available appointment locations and appointment types.
 */
using System.Collections.Generic;

namespace DallaVik.Business.Models.Appointments
{
    public class AppointmentDataModel
    {
        public IEnumerable<KeyValuePair<int, string>> AppointmentLocations { get; set; }
        public IEnumerable<KeyValuePair<int, string>> AppointmentTypes { get; set; }
    }
}
