/*
 * Realm entity holding one recorded value with its measurement date, creation and modification
 * times, the id of its measurement, and sync state kept in IsSynced, IsDeleted and ApiId.
 */
using System;
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{

    [Preserve(AllMembers = true)]
    public class MeasurementData : RealmObject, IIdentifiable, ISynchronizable
    {

        [Preserve]
        public MeasurementData() { }

        [PrimaryKey]
        [Preserve]
        public int Id { get; set; } = 0;
        [Preserve]
        public DateTimeOffset DateCreated { get; set; }
        [Preserve]
        public DateTimeOffset DateModified { get; set; }
        [Preserve]
        public DateTimeOffset MeasurementDate { get; set; }
        /// <summary>
        /// A plain integer, not a Realm relationship, so nothing checks that a Measurement with
        /// this Id exists.
        /// </summary>
        [Preserve]
        public int MeasurementId { get; set; } = 0;
        [Preserve]
        public double Value { get; set; } = 0;
        [Preserve]
        public bool IsSynced { get; set; } = false;
        [Preserve]
        public bool IsDeleted { get; set; } = false;
        [Preserve]
        public int? ApiId { get; set; } = null;

        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<MeasurementData>();
        }
    }
}
