using DallaVik.Business.DependencyResolution;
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

        private static void ResolveAll()
        {
            foreach (var registration in IoC.Container.Registrations)
            {
                Assert.NotNull(((IUnityContainer)IoC.Container).Resolve(registration.RegisteredType, registration.Name));
            }
        }
    }
}
