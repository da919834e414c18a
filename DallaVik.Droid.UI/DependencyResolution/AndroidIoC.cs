/*
 * Builds the Android registrations on top of the shared business IoC container. Initialize
 * registers an app-wide ServiceConfig and the notification managers. InitializeForUser
 * re-initialises the container for a user, with a config naming that user and one shared
 * ProfileSetupStepsHelper. Each method reads IoC.Container only after the business initialisation
 * call, so it registers into the fresh container.
 */
using Android.App;
using Android.Content;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Droid.UI.Helpers;
using DallaVik.Droid.UI.Interfaces;
using Unity;
using Unity.Lifetime;
using DallaVik.Droid.UI.Notifications;
using DallaVik.Droid.UI.Notifications.Managers;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;
using System;
using Android.OS;
using DallaVik.Droid.App.Enums;
using System.IO;

namespace DallaVik.Droid.UI.DependencyResolution
{
    public static class AndroidIoC
    {
		// Initialize Business IoC
        public static void Initialize()
        {
			IoC.Initialize();
			var container = IoC.Container;

			
			container.RegisterInstance(GetServiceConfig());
    
            container.RegisterType<IHlqNotificationManager, HlqNotificationManager>();
            container.RegisterType<IQolNotificationManager, QolNotificationManager>();
        }

		// Initialize IoC for user
		public static void InitializeForUser(string username)
        {
			IoC.InitializeForUser(username);
			var container = IoC.Container;

			container.RegisterInstance(GetServiceConfig(username));
			// ContainerControlledLifetimeManager makes the container hand back the same helper
			// each time, so the step list it builds in its constructor is created once per
			// container.
			container.RegisterType<IProfileSetupStepsHelper, ProfileSetupStepsHelper>(new ContainerControlledLifetimeManager());
		}

		// Get service config
		private static ServiceConfig GetServiceConfig(string username = null)
		{
			// The config gives the business layer callbacks to log out and to rerun either
			// initialisation. Username is null for the app-wide config.
			return new ServiceConfig
			{
				Username = username,
				LogoutAction = SendBroadcastToLogout,
				InitializeAction = Initialize,
				InitializeForUserAction = InitializeForUser,
				FilesDirectory = Application.Context.FilesDir.ToString(),
                ExternalFilesDirectory = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Constants.DirectoryFolder),
                ModuleDocumentsPath = Constants.ModuleDocumentsPath,
                ModuleNameFormatted = Constants.ModuleNameFormatted
            };
		}

		private static void SendBroadcastToLogout()
        {
			// Logout is signalled as a local broadcast with the Logout action, so only receivers
			// registered through LocalBroadcastManager in this app receive it.
			var intent = new Intent();
			intent.SetAction(DallaVik.Droid.App.Constants.IntentActions.Logout);
			Android.Support.V4.Content.LocalBroadcastManager.GetInstance(Application.Context).SendBroadcast(intent);
        }
    }
}
