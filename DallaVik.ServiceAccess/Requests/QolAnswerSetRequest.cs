/*
 * Questionnaire submission body; JsonProperty names its JSON fields QoLQuestionnaireId, Questions,
 * QoLQuestionId and Answer.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Requests
{
    public class QolAnswerRequest
    {
        /// <summary>
        /// QuestionId is a string here, so it is written as a JSON string, while QolAnswerResponse
        /// carries question ids as integers.
        /// </summary>
        [JsonProperty(PropertyName = "QoLQuestionId")]
        public string QuestionId { get; set; }

        [JsonProperty(PropertyName = "Answer")]
        public int Answer { get; set; }
    }

    public class QolAnswerSetRequest
    {
        [JsonProperty(PropertyName = "QoLQuestionnaireId")]
        public int QuestionnaireId { get; set; }

        [JsonProperty(PropertyName = "Questions")]
        public List<QolAnswerRequest> Answers { get; set; }
    }
}
