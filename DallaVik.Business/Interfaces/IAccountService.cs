/*
 * Account operations: login, logout, registration, forgotten-password email, account deletion,
 * password change, CSV export and acceptance of the latest terms, with optional marketing email
 * consent.
 */
using DallaVik.Business.Models;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IAccountService
    {
        Task<LoginResultModel> LoginAsync(string languageCode, LoginModel loginModel);
        Task<bool> LogoutAsync(string username);
        Task<bool> SendForgottenPasswordEmailAsync(string languageCode, ForgottenPasswordModel model);
        Task<bool> RegisterAsync(string languageCode, RegisterModel registerModel);
        Task<bool> DeleteAccount();
        Task<bool> ChangePassword(string newPassword);
        Task<string> ExportToCsv(string languageCode);
        Task<bool> HasAcceptedLatestTerms(string languageCode);
        Task<bool> AcceptLatestTerms(string languageCode, bool AllowEmailMarketing);
        /// <summary>
        /// Synchronous and without a username, unlike LogoutAsync.
        /// </summary>
        void LogoutOnApi();
    }
}
