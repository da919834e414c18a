/*
 * Qol and Hlq questionnaires are fetched by id, answered, cleared, pulled per language and synced;
 * their answers are also exposed as measurement groups and data for the MyData views.
 */
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IQuestionnaireService
    {
        QolQuestionnaireModel GetQuestionnaire(int questionnaireId);
        int SaveAnswers(int questionnaireId, IEnumerable<QolAnswerModel> answers);
        Task<bool> SaveFromServerAsync(string languageCode);
        Task SyncAsync();

        void DeleteAllAnswers(int questionnaireId);
        MyDataMeasurementGroupModel GetQolAsMeasurementGroupData();
        MyDataMeasurementGroupModel GetHlqAsMeasurementGroupData();
        List<MeasurementDataModel> GetQolMeasurementData();
        List<MeasurementDataModel> GetHlqMeasurementData();

        QolAnswerSetModel GetByAnswerSetId(int id);

        int GetQolQuestionnaireId();
        /// <summary>
        /// Nullable unlike the Qol id, so callers must handle an Hlq questionnaire being absent.
        /// </summary>
        int? GetHlqQuestionnaireId();
    }
}
