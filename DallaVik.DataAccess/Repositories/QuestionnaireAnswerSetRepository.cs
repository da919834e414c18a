/*
 * Stores QolAnswerSet objects with sync tracking, and groups them by QuestionnaireId for deleting,
 * listing and finding the latest submission.
 */
using DallaVik.DataAccess.Interfaces;
using System.Collections.Generic;
using System.Linq;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;

namespace DallaVik.DataAccess.Repositories
{
    public class QuestionnaireAnswerSetRepository : BaseSynchronizableRepository<QolAnswerSet>, IQuestionnaireAnswerSetRepository
        {
        [Preserve]
        public QuestionnaireAnswerSetRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }

        public void DeleteByQuestionnaireId(int questionnaireId)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            // The query is lazy; RemoveRange deletes every match in one transaction, and when
            // nothing matches, nothing is removed.
            var items = realm.All<QolAnswerSet>().Where(a => a.QuestionnaireId == questionnaireId);

            realm.Write(() =>
            {
                realm.RemoveRange(items);
            });
        }

        public IEnumerable<QolAnswerSet> GetByQuestionnaireId(int id) =>
            Realm.GetInstance(_realmConfiguration).All<QolAnswerSet>()
            .Where(a => a.QuestionnaireId == id);

        /// <summary>
        /// Returns the newest DateCreated among the questionnaire's sets, or null when it has none;
        /// sets created at 09:00 and 11:00 give 11:00.
        /// </summary>
        public System.DateTimeOffset? GetLastSubmittedDate(int id) =>
            GetByQuestionnaireId(id).OrderByDescending(a => a.DateCreated).FirstOrDefault()?.DateCreated;
    }
}
