/*
 * Realm entity that pairs an integer key with display text for an appointment type.
 */
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class AppointmentType : RealmObject, IIdentifiable
    {
        [Preserve]
        public AppointmentType()
        {
        }

        [PrimaryKey, Preserve]
        public int Id { get; set; }

        [Preserve]
        public string Text { get; set; }
    }
}
