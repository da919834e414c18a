/*
 * One stored answer: a question node id and an integer answer value.
 */
using Newtonsoft.Json;

namespace DallaVik.ServiceAccess.Responses.Qol
{
    public class QolAnswerResponse
    {
        public int UmbracoQuestionNodeId { get; set; }

        
        public int Answer { get; set; }
    }
}
