/*
 * Persists one section of a Qol questionnaire as a Realm object, with a name, carer text, a sort
 * position and an ordered list of questions.
 */
using System.Collections.Generic;
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
	[Preserve(AllMembers = true)]
	public class QolQuestionSection : RealmObject, IIdentifiable
	{
		[Preserve]
		public QolQuestionSection()
		{
		}

		/// <summary>
		/// Appends each question to the Realm-managed Questions list in the order given.
		/// </summary>
		public QolQuestionSection(IEnumerable<QolQuestion> questions)
		{
			foreach (var question in questions)
				this.Questions.Add(question);
		}

		[Preserve]
		[PrimaryKey]
		public int Id { get; set; }

		[Preserve]
		public string SectionName { get; set; }

		[Preserve]
		public string CarerSectionText { get; set; }

		[Preserve]
		public IList<QolQuestion> Questions { get; }

		[Preserve]
		public int Sort { get; set; }
	}
}
