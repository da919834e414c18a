/*
 * Describes one measured quantity and its chart axis: range, line colour, unit and abbreviation.
 * The chart builder sets IsStaticYAxis, with a range from zero to a maximum taken from question
 * and option counts.
 */
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models.MyData
{
    public class MeasurementModel
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
        public string LineColor { get; set; }
        public string UnitOfMeasurementSymbol { get; set; }
        public string Abbreviation { get; set; }
        public bool IsStaticYAxis { get; set; }
    }
}
