/*
 * Realm entity for one question, holding the wording shown to the user, a separate wording for a
 * carer, and an integer used to order the questions.
 */
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

#pragma warning disable 1591

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class QolQuestion : RealmObject,
        IIdentifiable
    {
        [Preserve]
        [PrimaryKey]
        public int Id { get; set; }

        [Preserve]
        public string Question { get; set; } // Question

        /// <summary>
        /// Keeping the carer wording on the same record means both wordings share one Id.
        /// </summary>
        [Preserve]
        public string CarerQuestionText { get; set; } // Question For Carer

        [Preserve]
        public int Sort { get; set; } // Sort Order

        [Preserve]
        public QolQuestion()
        {
        }

        public TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<QolQuestion>();
    }
}
