/*
 * Base for questionnaire clients whose only difference is their three routes. GetQuestionnaire,
 * PostAnswerSet and GetAnswerSets read the abstract route properties at call time and send them
 * through the BaseClient helpers with a bearer token. The two fetch calls throw on a non-2xx
 * status, while the post reports success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses.Qol;
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Clients
{
    public abstract class BaseQuestionnaireClient : BaseClient
    {
        [Android.Runtime.Preserve]
        protected BaseQuestionnaireClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Formatted with the language code. A route without "{0}" still works, because
        /// string.Format ignores the extra argument.
        /// </summary>
        public abstract string GetRoute { get; }
        public abstract string PostRoute { get;  }
        public abstract string GetAnswersRoute { get; }

        public async Task<QolQuestionnaireResponse> GetQuestionnaire(string authToken, string languageCode)
        {
            var response = await GetAsync(string.Format(GetRoute, languageCode), authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<QolQuestionnaireResponse>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get QOL");

        }

        /// <summary>
        /// Sends the answer set as JSON and gives back only whether the status was 2xx.
        /// </summary>
        public async Task<bool> PostAnswerSet(string authToken, QolAnswerSetRequest answerSet)
        {
            var response = await PostAsync(PostRoute, answerSet, authToken);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Parses the submitted answer sets as a JSON array.
        /// </summary>
        public async Task<IEnumerable<QolAnswerSetResponse>> GetAnswerSets(string authToken)
        {
            var response = await GetAsync(GetAnswersRoute, authToken);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<IEnumerable<QolAnswerSetResponse>>(await response.Content.ReadAsStringAsync());
            }

            throw new Exception("Cant get QOL answers");
        }
    }
}
