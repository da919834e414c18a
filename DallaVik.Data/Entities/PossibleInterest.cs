/*
 * Realm entity for one interest a user can pick, pairing the text shown with an icon and the class
 * that selects the icon image, keyed by an integer Id.
 */
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

#pragma warning disable 1591

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class PossibleInterest : RealmObject,
        IIdentifiable
    {
        [PrimaryKey]
        [Preserve]
        public int Id { get; set; } // PK

        [Preserve]
        public string DisplayText { get; set; }    // Icon Display Text

        [Preserve]
        public string IconClass { get; set; }      // Icon Image Class

        /// <summary>
        /// Realm needs a parameterless constructor to build instances when reading them back.
        /// </summary>
        [Preserve]
        public PossibleInterest()
        {
        }

        public TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<PossibleInterest>();
    }
}
