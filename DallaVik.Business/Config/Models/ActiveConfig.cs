/*
 * Root settings model bound from JSON, carrying only the API settings.
 */
using Android.Runtime;

using DallaVik.ServiceAccess.Config;

namespace DallaVik.Business.Config.Models
{
    public class ActiveConfig
    {
        [Preserve]
        public ActiveConfig()
        {

        }

        public ApiConfig Api { get; set; }
    }
}
