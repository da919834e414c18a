/*
 * Declares a questionnaire round trip: fetch the questions in a language, post one answer set and
 * learn only whether it succeeded, then list the stored answer sets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses.Qol;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IBaseQuestionnaireClient
    {
        Task<QolQuestionnaireResponse> GetQuestionnaire(string authToken, string languageCode);

        Task<bool> PostAnswerSet(string authToken, QolAnswerSetRequest answerSet);

        Task<IEnumerable<QolAnswerSetResponse>> GetAnswerSets(string authToken);
    }
}
