/*
 * Realm entity for one submitted set of answers to a questionnaire, with creation and modification
 * times and flags that track server sync and soft deletion. The constructor that takes answers
 * fills the Answers list, which Realm owns and exposes without a setter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

#pragma warning disable 1591

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class QolAnswerSet : RealmObject, IIdentifiable, ISynchronizable
    {
        [PrimaryKey]
        [Preserve]
        public int Id { get; set; }

        [Preserve]
        public DateTimeOffset DateCreated { get; set; }

        [Preserve]
        public DateTimeOffset DateModified { get; set; }

        [Preserve]
        public int QuestionnaireId { get; set; }

        [Preserve]
        public IList<QolAnswer> Answers { get; } // One to Many Relationship with Tb_QolAnswers

        [Preserve]
        public bool IsSynced { get; set; } = false; // Actually Synced with Server

        [Preserve]
        public bool IsDeleted { get; set; } = false; // Mark as Deleted avoid numbering bug when server deletes

        [Preserve]
        public int? ApiId { get; set; } = null;  // API Id

        [Preserve]
        public QolAnswerSet()
        {
        }

        /// <summary>
        /// Answers are appended in the order the sequence yields them; a null sequence throws at
        /// the foreach, and an empty one leaves the list empty.
        /// </summary>
        public QolAnswerSet(IEnumerable<QolAnswer> answers)
        {
            foreach (var answer in answers)
            {
                this.Answers.Add(answer);
            }
        }

        public TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<QolAnswerSet>();
    }
}
