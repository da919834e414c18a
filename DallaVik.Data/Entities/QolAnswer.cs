/*
 * Realm entity holding one numeric answer tied to a question by its integer key; instances sit in
 * QolAnswerSet.Answers.
 */
using System.Reflection;
using DallaVik.Data.Interfaces;
using Realms;

#pragma warning disable 1591

namespace DallaVik.Data.Entities
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class QolAnswer : RealmObject, IIdentifiable
    {
        [PrimaryKey]
        [Ignored]
        public int Id { get; set; }

        /// <summary>
        /// This is a plain key rather than a Realm link, so nothing checks that the question
        /// exists.
        /// </summary>
        [Preserve]
        public int QuestionId { get; set; }
        
        [Preserve]
        public int Answer { get; set; }

        [Preserve]
        public QolAnswer()
        {
        }

        public TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<QolAnswer>();
    }
}
