/*
 * Declares the account operations: sign-in, token refresh, sign-out, registration, password reset
 * and change, data export, account deletion, terms acceptance and fetching a content page.
 * LoginAsync wraps its token in an ApiResponse, while GetTokenAsync trades a refresh token for a
 * bare TokenResponse.
 */
using System.Threading.Tasks;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Responses;
using DallaVik.ServiceAccess.Requests.Account;
using DallaVik.ServiceAccess.Responses.Article;

namespace DallaVik.ServiceAccess.Interfaces
{
    public interface IAccountClient
    {
        Task<ApiResponse<TokenResponse>> LoginAsync(string username, string password);

        Task<TokenResponse> GetTokenAsync(string refreshToken);

        Task<bool> LogoutAsync(string authToken);

        Task<bool> RegisterAsync(string languageCode, RegisterRequest request);

        Task<bool> ForgottenPasswordAsync(string languageCode, ForgottenPasswordRequest request);

        Task<bool> ChangePassword(string authToken, string password);

        Task<string> ExportToCsv(string authToken, string languageCode);

        Task<bool> DeleteAccount(string authToken);

        /// <summary>
        /// languageCode comes before authToken here, and both are strings, so arguments passed in
        /// the wrong order still compile.
        /// </summary>
        Task<bool> HasAcceptedLatestTerms(string languageCode, string authToken);

        Task<bool> AcceptLatestTerms(string languageCode, AcceptTermsRequest request, string authToken);

        Task<ArticleResponse> GetContentGridPage(string nodeId);
    }
}
