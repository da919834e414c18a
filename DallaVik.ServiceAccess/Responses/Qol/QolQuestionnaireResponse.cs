/*
 * A questionnaire with sections of questions and one list of possible answers shared by all of
 * them.
 */
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses.Qol
{
    public class QolQuestionnaireResponse
    {
        public int Id { get; set; }
        public IEnumerable<QolQuestionSectionResponse> Sections { get; set; }
        public IEnumerable<PossibleAnswerResponse> Answers { get; set; }
    }
}
