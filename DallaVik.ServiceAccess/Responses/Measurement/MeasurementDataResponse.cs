/*
 * One stored measurement entry: the member, measurement node, value entered, measurement date,
 * update date and entry id.
 */
using System;

namespace DallaVik.ServiceAccess.Responses.Measurement
{
    public class MeasurementDataResponse
    {
        public MeasurementDataResponse() { }
        public int MemberId { get; set; }
        public int MeasurementNodeId { get; set; }
        public double MeasurementValueInputted { get; set; }
        public DateTime MeasurementDate { get; set; }
        public DateTime DateUpdated { get; set; }
        public int Id { get; set; }
    }
}
