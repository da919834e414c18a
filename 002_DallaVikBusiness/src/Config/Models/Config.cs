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
            return GetConfig<ActiveConfig>(CONFIG_NAME);
        }
    }
}
