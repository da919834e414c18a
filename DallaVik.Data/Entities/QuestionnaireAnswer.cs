/*
 * Persists one answer as a Realm object, pairing a numeric AnswerValue with the text shown for it.
 */
using DallaVik.Data.Interfaces;
using Realms;

namespace DallaVik.Data.Entities
{
	[Preserve(AllMembers = true)]
	public class QuestionnaireAnswer : RealmObject, IIdentifiable
	{
		[Preserve]
		public int Id { get; set; }

		[Preserve]
		public int AnswerValue { get; set; }

		[Preserve]
		public string DisplayText { get; set; }

		[Preserve]
		public QuestionnaireAnswer()
		{
		}
	}
}
