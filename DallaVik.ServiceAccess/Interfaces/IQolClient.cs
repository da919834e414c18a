/*
 * Declares IQolClient, which only inherits IBaseQuestionnaireClient's members and adds none.
 */
namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IQolClient : IBaseQuestionnaireClient
    {
    }
}
