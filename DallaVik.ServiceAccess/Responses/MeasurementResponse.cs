/*
 * Defines one measurement: its display name, line colour, unit symbol and allowed range.
 */
namespace DallaVik.ServiceAccess.Responses
{
    public class MeasurementResponse
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string LineColor { get; set; }
        /// <summary>
        /// MinimumValue and MaximumValue bound the range; both are 0 when absent from the JSON.
        /// </summary>
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
        public string UnitOfMeasurementSymbol { get; set; }
        /// <summary>
        /// Used as a value if we only have a single measurement, so no need for a measurement group
        /// </summary>
        public string Abbreviation { get; set; }
    }
}
