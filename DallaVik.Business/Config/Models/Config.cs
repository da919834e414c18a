using Microsoft.Extensions.Configuration;

using DallaVik.Business.Config.FileProvider;

namespace DallaVik.Business.Config.Models
{
    public static class Config
    {
        private const string CONFIG_NAME = "config.json";

        /// <summary>
        /// makes a new configuration builder, 
        /// adds a json file, 
        /// builds and executes the result
        /// </summary>
        public static T GetConfig<T>(string configName)
        {
            var builder = new ConfigurationBuilder()
                .AddJsonFile(new ResourceFileProvider(), configName, false, false);
                                
            return builder.Build().Get<T>();
        }

        public static ActiveConfig GetActiveConfig()
        {
            var activeConfig = GetConfig<ActiveConfig>(CONFIG_NAME);
            // DALLAVIK_API_ROOT points the app at an API server on another address (the tests' stand-in).
            var root = System.Environment.GetEnvironmentVariable("DALLAVIK_API_ROOT");
            if (!string.IsNullOrEmpty(root))
            {
                activeConfig.Api.Root = root;
                activeConfig.Api.WebsiteUrl = root;
            }
            return activeConfig;
        }
    }
}
