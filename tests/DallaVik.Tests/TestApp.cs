// Starts the business layer the way the app's AndroidIoC does, with the device's data in a temp folder.
using System;
using System.IO;
using DallaVik.Business.Config.Models;
using DallaVik.Business.DependencyResolution;
using Realms;
using Unity;
using Xunit;

namespace DallaVik.Tests
{
    /// <summary>
    /// TestApp and the IoC container hold static state, so tests in this collection must not run in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection
    {
    }

    public static class TestApp
    {
        /// <summary>
        /// The folder name is GUID-based and new for each test run, so data files from earlier runs
        /// are not picked up.
        /// </summary>
        public static readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "dallavik-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// This counts calls to LogoutAction and is never reset.
        /// </summary>
        public static int LogoutCount;

        /// <summary>
        /// The static constructor runs once, before the first member of TestApp is used. The
        /// environment variable and the Realm default directory are therefore set before any IoC
        /// initialization.
        /// </summary>
        static TestApp()
        {
            Directory.CreateDirectory(DataDirectory);
            Environment.SetEnvironmentVariable("DALLAVIK_DATA", DataDirectory);
            RealmConfiguration.DefaultDirectory = DataDirectory;
        }

        public static void Initialize()
        {
            IoC.Initialize();
            // The config is registered after IoC.Initialize, so it lands in the container that the
            // call has just set up.
            IoC.Container.RegisterInstance(GetServiceConfig(null));
        }

        public static void InitializeForUser(string username)
        {
            IoC.InitializeForUser(username);
            IoC.Container.RegisterInstance(GetServiceConfig(username));
        }

        private static ServiceConfig GetServiceConfig(string username)
        {
            // InitializeAction and InitializeForUserAction point back to this class, so any
            // re-initialization from the business layer also registers a fresh config.
            return new ServiceConfig
            {
                Username = username,
                LogoutAction = () => LogoutCount++,
                InitializeAction = Initialize,
                InitializeForUserAction = InitializeForUser,
                FilesDirectory = DataDirectory,
                ExternalFilesDirectory = Path.Combine(DataDirectory, "external"),
                ModuleDocumentsPath = "{0}/mindfulness/",
                ModuleNameFormatted = "module-{0}-{1}.mp3"
            };
        }

        /// <summary>
        /// This resolves from whichever container the latest Initialize or InitializeForUser call
        /// set up.
        /// </summary>
        public static T Resolve<T>() => IoC.Container.Resolve<T>();
    }
}
