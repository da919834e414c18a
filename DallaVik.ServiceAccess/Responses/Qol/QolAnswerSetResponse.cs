/*
 * A submitted questionnaire: which questionnaire node, when it was submitted, which member
 * submitted it, and each answer given.
 */
using System;
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses.Qol
{
    public class QolAnswerSetResponse
    {
        public int Id { get; set; }
        public int UmbracoQuestionnaireNodeId { get; set; }
        public DateTime DateSubmitted { get; set; }
        public int MemberId { get; set; }
        public IEnumerable<QolAnswerResponse> QuestionAnswers { get; set; }
    }
}
