// Stand-in for Xamarin.Auth's account store: accounts per service kept in a JSON file in the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account()
        {
            Properties = new Dictionary<string, string>();
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; set; }
    }

    public class AccountStore
    {
        private const string FILE_NAME = "Xamarin.Auth.Data.json";
        private static readonly object Gate = new object();
        private static string _defaultDirectory;

        /// <summary>
        /// Folder of the store's file: the device's files folder when set, else the DALLAVIK_DATA
        /// environment variable, else the current folder.
        /// </summary>
        public static string DefaultDirectory
        {
            get
            {
                if (!string.IsNullOrEmpty(_defaultDirectory))
                    return _defaultDirectory;
                var fromEnvironment = Environment.GetEnvironmentVariable("DALLAVIK_DATA");
                return string.IsNullOrEmpty(fromEnvironment) ? Directory.GetCurrentDirectory() : fromEnvironment;
            }
            set { _defaultDirectory = value; }
        }

        private readonly string _path;

        private AccountStore(string path)
        {
            _path = path;
        }

        public static AccountStore Create()
        {
            return new AccountStore(Path.Combine(DefaultDirectory, FILE_NAME));
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (Gate)
                return Read().TryGetValue(serviceId, out var accounts) ? accounts : new List<Account>();
        }

        public Task<List<Account>> FindAccountsForServiceAsync(string serviceId)
        {
            return Task.FromResult(FindAccountsForService(serviceId).ToList());
        }

        /// <summary>Stores the account, replacing the service's account with the same username.</summary>
        public void Save(Account account, string serviceId)
        {
            lock (Gate)
            {
                var all = Read();
                if (!all.TryGetValue(serviceId, out var accounts))
                    all[serviceId] = accounts = new List<Account>();
                accounts.RemoveAll(a => a.Username == account.Username);
                accounts.Add(account);
                Write(all);
            }
        }

        public Task DeleteAsync(Account account, string serviceId)
        {
            lock (Gate)
            {
                var all = Read();
                if (all.TryGetValue(serviceId, out var accounts) && accounts.RemoveAll(a => a.Username == account.Username) > 0)
                    Write(all);
            }
            return Task.CompletedTask;
        }

        private Dictionary<string, List<Account>> Read()
        {
            return File.Exists(_path)
                ? JsonSerializer.Deserialize<Dictionary<string, List<Account>>>(File.ReadAllText(_path))
                : new Dictionary<string, List<Account>>();
        }

        private void Write(Dictionary<string, List<Account>> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            // Unlike Xamarin.Auth, which keeps accounts in the platform's protected store (the
            // Keychain on iOS, a password-protected keystore on Android), this stub writes them as
            // plain JSON text.
            File.WriteAllText(_path, JsonSerializer.Serialize(all));
        }
    }
}
