/*
 * Describes a group of related measurements for charting: its name, abbreviation and colour
 * settings, and the measurements it contains, each with its own range and unit.
 */
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.ServiceAccess.Responses
{
    public class MeasurementGroupResponse : IIdentifiable
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Abbreviation { get; set; }

        /// <summary>
        /// Set to true if the daily measurement is set to required.
        /// </summary>
        public bool AllMeasurementsRequired { get; set; }

        /// <summary>
        /// The chart and summary item colour.
        /// </summary>
        public string Colour { get; set; }
        public bool UseLightTextForAbbreviation { get; set; }

        /// <summary>
        /// Should the measurements be displayed on a single chart, or seperate charts?
        /// </summary>
        public bool DisplayMeasurementsOnSingleChart { get; set; }
        /// <summary>
        /// Child measurements; this is null when the JSON omits the array, so check it before
        /// iterating.
        /// </summary>
        public IEnumerable<MeasurementResponse> Measurements { get; set; }

    }
}
