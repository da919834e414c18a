/*
 * Persists a Qol questionnaire as a Realm object holding its ordered sections, its answers and an
 * IsHlq flag; the second constructor fills both lists from the given sequences.
 */
using System.Collections.Generic;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
	[Preserve(AllMembers = true)]
	public class QolQuestionnaire : RealmObject, IIdentifiable
	{
		[Preserve]
		public QolQuestionnaire()
		{
		}

		public QolQuestionnaire(IEnumerable<QolQuestionSection> questionSections, IEnumerable<QuestionnaireAnswer> answers)
		{
			foreach (var section in questionSections)
				this.QuestionSections.Add(section);
			foreach (var answer in answers)
				this.Answers.Add(answer);
		}

		[Preserve]
		[PrimaryKey]
		public int Id { get; set; }

		/// <summary>
		/// Getter-only because Realm supplies the list, so its contents are added rather than the
		/// list being replaced.
		/// </summary>
		[Preserve]
		public IList<QolQuestionSection> QuestionSections { get; }

		[Preserve]
		public bool IsHlq { get; set; }

		[Preserve]
		public IList<QuestionnaireAnswer> Answers { get; }
	}
}
