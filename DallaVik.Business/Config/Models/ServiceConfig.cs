/*
 * Settable holder for paths, the user name and the logout and initialization callbacks. The
 * constructor is marked Preserve so the Android linker keeps it even though no code here calls it
 * directly.
 */
using System;

using Android.Runtime;

using DallaVik.ServiceAccess.Config;

namespace DallaVik.Business.Config.Models
{
    public class ServiceConfig
    {
        [Preserve]
        public ServiceConfig() 
        {

        }

        public string ModuleDocumentsPath { get; set; }
        public string ModuleNameFormatted { get; set; }
        public string Username { get; set; }
        public Action LogoutAction { get; set; }

        public Action InitializeAction { get; set; }

        public Action<string> InitializeForUserAction { get; set; }

        public string FilesDirectory { get; set; }

        public string ExternalFilesDirectory { get; set; }
    }
}
