/*
 * Declares account-link management: list links, create one, approve or decline it in a language,
 * delete it, and mark its rejection banner as shown. id, languageCode and authToken are all
 * strings and their order differs between methods, so the compiler does not catch swapped
 * arguments.
 */
using DallaVik.ServiceAccess.Requests.LinkAccount;
using DallaVik.ServiceAccess.Responses.LinkAccount;
using System.Threading.Tasks;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface ILinkAccountClient
    {
        Task<AccountLinkResponse> GetLinks(string authToken);

        Task<bool> CreateLink(string languageCode, string authToken, CreateLinkRequest createLinkRequest);

        Task<bool> DeclineLink(string languageCode, string id, string authToken);

        Task<bool> ApproveLink(string languageCode, string id, string authToken);

        Task<bool> DeleteLink(string id, string authToken);

        Task<bool> SetRejectedBannerShown(string id, string authToken);
    }
}
