/*
 * Realm entity for an appointment. It stores the date, the location and type ids, the created and
 * modified times, and sync state held in IsSynced, IsDeleted and a nullable ApiId.
 */
using System;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class Appointment : RealmObject, IIdentifiable, ISynchronizable
    {
        [Preserve]
        public Appointment()
        {
        }

        [PrimaryKey, Preserve]
        public int Id { get; set; }

        [Preserve]
        public DateTimeOffset AppointmentDate { get; set; }

        [Preserve]
        public DateTimeOffset DateCreated { get; set; }

        [Preserve]
        public int LocationId { get; set; }

        [Preserve]
        public int TypeId { get; set; }

        [Preserve]
        public DateTimeOffset DateModified { get; set; }

        [Preserve]
        public bool IsSynced { get; set; }

        [Preserve]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Nullable, unlike the local primary key Id.
        /// </summary>
        [Preserve]
        public int? ApiId { get; set; }
    }
}
