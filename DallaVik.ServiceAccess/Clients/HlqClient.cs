/*
 * Questionnaire client that supplies routes for BaseQuestionnaireClient, which does all the
 * sending and parsing.
 */
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.ServiceAccess.Clients
{
    public class HlqClient : BaseQuestionnaireClient, IHlqClient, IBaseQuestionnaireClient
    {
        public HlqClient(ApiConfig config) : base(config)
        {
        }

        /// <summary>
        /// Only this route differs from QolClient. The post and answer routes are the same strings.
        /// </summary>
        public override string GetRoute => "umbraco/api/qol/GetHlq?languageCode={0}";
        public override string PostRoute => "umbraco/api/qol/Post";
        public override string GetAnswersRoute => "/umbraco/api/qol/GetSubmittedQoLs";
    }
}
