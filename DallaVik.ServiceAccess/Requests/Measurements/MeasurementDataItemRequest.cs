/*
 * One measurement value to save, with its node, date and entry id.
 */
using System;

namespace DallaVik.ServiceAccess.Requests.Measurements
{
    public class MeasurementDataItemRequest
    {
        public int MeasurementNodeId { get; set; }
        public DateTime MeasurementDate { get; set; }
        public double MeasurementValueInputted { get; set; }
        public int Id { get; set; }
    }
}
