/*
 * A batch of measurement items sent in one request.
 */
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Requests.Measurements
{
    public class MeasurementDataRequest
    {
        public List<MeasurementDataItemRequest> Measurements { get; set; }
    }
}
