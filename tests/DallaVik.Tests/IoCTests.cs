/*
 * These tests check the dependency container set up by TestApp: after plain and per-user
 * initialisation, each registration must resolve to an object that is not null. They also check
 * that the user realm's encryption key stays the same after the account is deleted and the
 * container is rebuilt for the same user. Finally they check that this key is not the first 64
 * UTF-8 bytes of the realm file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using Realms;
using Unity;
using Xunit;

namespace DallaVik.Tests
{
    [Collection("App")]
    public class IoCTests
    {
        [Fact]
        public void Initialize_resolves_every_registered_type()
        {
            // Clearing the container forces Initialize to build it again instead of reusing the
            // one left by an earlier test.
            IoC.Container = null;
            TestApp.Initialize();
            ResolveAll();
        }

        [Fact]
        public void InitializeForUser_resolves_every_registered_type()
        {
            TestApp.InitializeForUser("ioc-user");
            ResolveAll();
        }

        [Fact]
        public async Task The_user_realm_key_is_not_its_file_name_and_stays_after_a_logout_and_a_new_start()
        {
            var username = Guid.NewGuid().ToString("N");
            TestApp.InitializeForUser(username);
            var config = IoC.Container.Resolve<RealmConfiguration>("UserRealmConfiguration");
            // The key is read before the account is deleted and the container is cleared. It is
            // then compared with the key produced for the same user name.
            await TestApp.Resolve<IAccountStoreHelper>().DeleteAccountAsync(username);
            IoC.Container = null;
            TestApp.InitializeForUser(username);

            Assert.Equal(config.EncryptionKey, IoC.Container.Resolve<RealmConfiguration>("UserRealmConfiguration").EncryptionKey);
            Assert.NotEqual(Encoding.UTF8.GetBytes(Path.GetFileName(config.DatabasePath)).Take(64), config.EncryptionKey);
        }

        private static void ResolveAll()
        {
            foreach (var registration in IoC.Container.Registrations)
            {
                // The cast gives access to the non-generic Resolve, which takes each
                // registration's type and name.
                Assert.NotNull(((IUnityContainer)IoC.Container).Resolve(registration.RegisteredType, registration.Name));
            }
        }
    }
}
