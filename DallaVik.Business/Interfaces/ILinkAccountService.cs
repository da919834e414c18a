/*
 * Account links: create from a request, pull from the server, read locally, delete, approve or
 * decline by string id, and record that a rejection banner was shown.
 */
using DallaVik.Business.Models.AccountLink;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface ILinkAccountService
    {
        Task<bool> CreateLink(string languageCode, CreateLinkRequest request);
        Task<bool> PullFromServerAsync();
        LinkAccountModel Get();

        Task<bool> DeleteLink(string id);
        Task<bool> ApproveLink(string languageCode, string id);
        Task<bool> DeclineLink(string languageCode, string id);
        Task<bool> SetRejectedBannerShown(string id);
    }
}
