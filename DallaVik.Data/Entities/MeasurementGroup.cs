/*
 * Realm entity grouping Measurement objects under a display name, abbreviation and colour, with
 * flags for requirement and chart display; the second constructor fills the related list.
 */
using System.Collections.Generic;
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class MeasurementGroup : RealmObject, IIdentifiable
    {

        [Preserve]
        public MeasurementGroup() { }

        /// <summary>
        /// Adds each measurement in order; a null sequence throws, and repeated items are kept
        /// twice.
        /// </summary>
        public MeasurementGroup(IEnumerable<Measurement> measurements)
        {
            foreach (var measurement in measurements)
            {
                this.Measurements.Add(measurement);
            }
        }

        [PrimaryKey]
        [Preserve]
        public int Id { get; set; } = 0;
        [Preserve]
        public string DisplayName { get; set; }
        [Preserve]
        public string Abbreviation { get; set; }
        [Preserve]
        public string Colour { get; set; }
        /// <summary>
        /// Getter-only because Realm supplies the list, so membership is changed through this list,
        /// never by assigning a new one.
        /// </summary>
        [Preserve]
        public IList<Measurement> Measurements { get; }
        [Preserve]
        public bool AllMeasurementsRequired { get; set; } = false;
        [Preserve]
        public bool UseLightTextForAbbreviation { get; set; } = false;
        [Preserve]
        public bool DisplayMeasurementsOnSingleChart { get; set; } = false;
        [Preserve]
        public string AdditionalInformation { get; set; }

        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<MeasurementGroup>();
        }
    }
}
