/*
 * Realm-stored set of boolean flags, each defaulting to false, that reports its type metadata
 * through the shared helper.
 */
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true)]
    public class Features : RealmObject, IIdentifiable
    {
        [Preserve]
        public Features() { }

        /// <summary>
        /// Because of Ignored, Realm never stores Id, so a value set here is not saved with the
        /// object, and this class has no primary key.
        /// </summary>
        [Ignored]
        public int Id { get; set; } = 0;
        [Preserve]
        public bool IsSettingsInterestsEnabled { get; set; } = false;
        [Preserve]
        public bool IsProfileSetupYourDetailsEnabled { get; set; } = false;
        [Preserve]
        public bool IsProfileSetupInterestsEnabled { get; set; } = false;
        [Preserve]
        public bool IsProfileSetupQolEnabled { get; set; } = false;
        [Preserve]
        public bool IsProfileSetupHlqEnabled { get; set; } = false;
        [Preserve]
        public bool IsProfileSetupLinkAccountEnabled { get; set; } = false;

        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<Features>();
        }
    }
}
