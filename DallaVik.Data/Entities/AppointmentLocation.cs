/*
 * Realm entity that pairs an integer key with display text for an appointment location.
 */
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class AppointmentLocation : RealmObject, IIdentifiable
    {
        [Preserve]
        public AppointmentLocation()
        {
        }

        [PrimaryKey, Preserve]
        public int Id { get; set; }

        [Preserve]
        public string Text { get; set; }
    }
}
