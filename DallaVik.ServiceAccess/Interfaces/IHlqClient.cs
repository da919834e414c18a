/*
 * Declares IHlqClient, which adds no members to IBaseQuestionnaireClient.
 */
namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IHlqClient : IBaseQuestionnaireClient
    {
    }
}
