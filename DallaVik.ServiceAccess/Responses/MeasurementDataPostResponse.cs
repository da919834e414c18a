/*
 * Result of saving a measurement: its node id, the server-generated entry id and the date.
 */
using System;

namespace DallaVik.ServiceAccess.Responses
{
    public class MeasurementDataPostResponse
    {
        public int MeasurementNodeId { get; set; }
        public int GeneratedMeasurementEntryId { get; set; }
        public DateTime MeasurementDate { get; set; }
    }
}
