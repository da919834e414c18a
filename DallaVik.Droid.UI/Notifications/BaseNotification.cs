/*
 * Base for notification content: subclasses supply the dictionary title and body and the activity
 * a tap opens, which GetPendingIntent wraps with its parent stack so Back leads into the app.
 */
using System;
using Android.App;
using Android.Content;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using Unity;

namespace DallaVik.Droid.UI.Notifications
{ 
    public abstract class BaseNotification
    {
        protected readonly IDictionaryItemService Dictionary;

        public abstract string GetDictionaryTitle();
        public abstract string GetDictionaryBody();

        public abstract Type GetPendingIntentActivityType();

        protected BaseNotification()
        {
            Dictionary = IoC.Container.Resolve<IDictionaryItemService>();
        }

        public PendingIntent GetPendingIntent()
        {
            var resultIntent = new Intent(Application.Context, GetPendingIntentActivityType());

            var stackBuilder = TaskStackBuilder.Create(Application.Context);
            stackBuilder.AddNextIntentWithParentStack(resultIntent);

            // Every subclass uses the same request code, so the pending intents differ only by
            // target activity; UpdateCurrent reuses a matching one.
            return stackBuilder.GetPendingIntent((int)EIntentExtra.NotificationActivity, PendingIntentFlags.UpdateCurrent);
        }
    }
}
