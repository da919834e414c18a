/*
 * Declares two language-specific, authenticated lists of mindfulness modules: the recommended ones
 * and those returned by Get.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Responses.Mindfulness;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IMindfulnessModuleClient
    {
        Task<IEnumerable<MindfulnessModuleResponse>> GetRecommended(string authToken, string languageCode);
        Task<IEnumerable<MindfulnessModuleResponse>> Get(string authToken, string languageCode);
    }
}
