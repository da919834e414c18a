/*
 * Stores a text entry under Key, its unique primary key. Id is not stored, so it keeps no value
 * across reads.
 */
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class DictionaryItem : RealmObject, IIdentifiable
    {
        [Ignored]
        public int Id { get; set; }

        [PrimaryKey]
        [Preserve]
        public string Key { get; set; }

        [Preserve]
        public string Text { get; set; }

    }
}
