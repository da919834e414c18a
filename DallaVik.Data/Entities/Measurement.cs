/*
 * Realm entity describing one kind of measurement: display name, unit symbol, abbreviation, line
 * colour, a minimum and maximum value, and a hidden flag, keyed by an integer.
 */
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class Measurement : RealmObject, IIdentifiable
    {

        [Preserve]
        public Measurement() { }

        /// <summary>
        /// As primary key, Id must be unique among stored Measurement objects, and the default 0
        /// collides if several new objects keep it.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public int Id { get; set; } = 0;
        [Preserve]
        public string DisplayName { get; set; }
        [Preserve]
        public double MinimumValue { get; set; } = 0;
        [Preserve]
        public double MaximumValue { get; set; } = 0;
        [Preserve]
        public string LineColor { get; set; }
        [Preserve]
        public string UnitOfMeasurementSymbol { get; set; }
        [Preserve]
        public string Abbreviation { get; set; }
        [Preserve]
        public bool IsHidden { get; set; } = false;

        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<Measurement>();
        }
    }
}
