/*
 * A group of measurements charted under a shared name, abbreviation and colour, with display flags
 * and extra text. The chart builder fills only name, abbreviation, colour and a single
 * measurement, leaving Id at zero, the flags false and AdditionalInformation null.
 */
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models.MyData
{
    public class MeasurementGroupModel
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Abbreviation { get; set; }
        public string Colour { get; set; }
        public IEnumerable<MeasurementModel> Measurements { get; set; }
        public bool AllMeasurementsRequired { get; set; }
        public bool UseLightTextForAbbreviation { get; set; }
        public bool DisplayMeasurementsOnSingleChart { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
