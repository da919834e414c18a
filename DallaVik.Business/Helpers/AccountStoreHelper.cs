/*
 * Keeps each user's auth token, refresh token and token expiry in the Xamarin.Auth account store,
 * under one service name with one account per username. Every method creates its own store and
 * finds the account by matching the username, so the methods share no state except the store
 * itself. CreateAccount must run before UpdateAccountStore, which expects the account to exist
 * already. GetAuthToken returns the token only while the stored expiry is still in the future, and
 * returns an empty string otherwise. Each user's realm encryption key is kept under a second service
 * name, so that logging out, which deletes the token account, keeps the key for the next login.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xamarin.Auth;
using DallaVik.Business.Interfaces;

namespace DallaVik.Business.Helpers
{
    public class AccountStoreHelper : IAccountStoreHelper
    {
        private const string APP_NAME = "DallaVik";
        private const string REFRESH_TOKEN_PROPERTY = "Refresh_Token";
        private const string AUTH_TOKEN_PROPERTY = "Auth_Token";
        private const string AUTH_TOKEN_EXPIRES_PROPERTY = "Auth_Token_Expires";
        private const string REALM_KEY_SERVICE = "DallaVik.Realm";
        private const string REALM_KEY_PROPERTY = "Realm_Key";

        /// <summary>
        /// The K specifier writes Z for a UTC value, so the string keeps its zone, and GetAuthToken
        /// parses it back with this same format.
        /// </summary>
        private const string DATE_TIME_STRING_FORMAT = "yyyy-MM-dd HH:mm:ss.fffffffK";

        /// <summary>
        /// Saves an existing account for the username with new values, or creates one when none is
        /// found.
        /// </summary>
        public void CreateAccount(string username, string authToken, string refreshToken, DateTime authTokenExpires)
        {
            var accountStore = AccountStore.Create();
            var account = accountStore.FindAccountsForService(APP_NAME).FirstOrDefault(a => a.Username == username);
            if(account == null)
                account = new Account {Username = username};

            // Clearing first lets Add succeed on an existing account, because Dictionary.Add
            // throws on a key that is already present.
            account.Properties.Clear();
            account.Properties.Add(AUTH_TOKEN_PROPERTY, authToken);
            account.Properties.Add(REFRESH_TOKEN_PROPERTY, refreshToken);
            // SpecifyKind relabels the value without converting it: a local 10:00 would be stored
            // as 10:00 UTC, so callers must pass UTC times.
            authTokenExpires = DateTime.SpecifyKind(authTokenExpires, DateTimeKind.Utc);
            var expires = authTokenExpires.ToString(DATE_TIME_STRING_FORMAT);
            account.Properties.Add(AUTH_TOKEN_EXPIRES_PROPERTY, expires);

            accountStore.Save(account, APP_NAME);
        }

        /// <summary>
        /// Overwrites the three token values on an account that must already exist.
        /// </summary>
        public void UpdateAccountStore(string username, string authToken, string refreshToken,
            DateTime authTokenExpires)
        {
            var accountStore = AccountStore.Create();
            // Assumes the account exists; when no username matches, account is null and the
            // property writes below throw.
            var account = accountStore.FindAccountsForService(APP_NAME).FirstOrDefault(a => a.Username == username);
            authTokenExpires = DateTime.SpecifyKind(authTokenExpires, DateTimeKind.Utc);
            var expires = authTokenExpires.ToString(DATE_TIME_STRING_FORMAT);
            // Indexer assignment replaces or adds each key and keeps any other stored properties,
            // unlike the Clear in CreateAccount.
            account.Properties[AUTH_TOKEN_EXPIRES_PROPERTY] = expires;
            account.Properties[AUTH_TOKEN_PROPERTY] = authToken;
            account.Properties[REFRESH_TOKEN_PROPERTY] = refreshToken;
            accountStore.Save(account, APP_NAME);
        }

        /// <summary>
        /// Asynchronous lookup and delete; an unknown username does nothing.
        /// </summary>
        public async Task DeleteAccountAsync(string username)
        {
            var accountStore = AccountStore.Create();
            var account = (await accountStore.FindAccountsForServiceAsync(APP_NAME)).FirstOrDefault(a => a.Username == username);
            if(account != null)
                await accountStore.DeleteAsync(account, APP_NAME);
        }

        public string GetAuthToken(string username)
        {
            var accountStore = AccountStore.Create();
            var account = accountStore.FindAccountsForService(APP_NAME).FirstOrDefault(a => a.Username == username);

            if (account != null)
            {
                // AdjustToUniversal, together with the trailing Z, yields a UTC DateTime that can
                // be compared directly with UtcNow. A missing expiry key would make the indexer
                // throw.
                DateTime expires = DateTime.ParseExact(account.Properties[AUTH_TOKEN_EXPIRES_PROPERTY], DATE_TIME_STRING_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                // The test is strict, so a token whose expiry is exactly now counts as expired.
                if (expires > DateTime.UtcNow)
                {
                    return account.Properties[AUTH_TOKEN_PROPERTY];
                }
            }

            // An empty string, not null, signals either no account or an expired token.
            return string.Empty;
        }

        /// <summary>
        /// Gives the user's stored realm key. A user without one gets existingKey, when given, or
        /// else 64 random bytes, and that key is stored.
        /// </summary>
        public byte[] GetRealmEncryptionKey(string username, byte[] existingKey)
        {
            var accountStore = AccountStore.Create();
            var account = accountStore.FindAccountsForService(REALM_KEY_SERVICE).FirstOrDefault(a => a.Username == username);
            if (account == null)
            {
                account = new Account {Username = username};
                account.Properties.Add(REALM_KEY_PROPERTY, Convert.ToBase64String(existingKey ?? RandomNumberGenerator.GetBytes(64)));
                accountStore.Save(account, REALM_KEY_SERVICE);
            }

            return Convert.FromBase64String(account.Properties[REALM_KEY_PROPERTY]);
        }

        public string GetRefreshToken(string username)
        {
            var accountStore = AccountStore.Create();
            var account = accountStore.FindAccountsForService(APP_NAME).FirstOrDefault(a => a.Username == username);

            // Null when no account has this username; the indexer throws if the account lacks the
            // refresh key.
            return account?.Properties[REFRESH_TOKEN_PROPERTY];
        }
    }
}
