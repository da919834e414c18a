/*
 * Stores credentials per username: an auth token with its expiry and a refresh token, created,
 * updated, read or deleted asynchronously, plus a Realm encryption key given any existing one.
 */
using System;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IAccountStoreHelper
    {
        void UpdateAccountStore(string username, string authToken, string refreshToken, DateTime authTokenExpires);
        void CreateAccount(string username, string authToken, string refreshToken, DateTime authTokenExpires);
        Task DeleteAccountAsync(string username);
        string GetAuthToken(string username);
        string GetRefreshToken(string username);
        byte[] GetRealmEncryptionKey(string username, byte[] existingKey);
    }
}
