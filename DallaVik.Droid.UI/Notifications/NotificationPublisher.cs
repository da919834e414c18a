/*
 * Turns a broadcast into a visible notification. Alarms set elsewhere deliver an intent that names
 * a notification class and an id. This receiver rebuilds that class by reflection, asks it for a
 * title, a body and a tap target, and posts the result on one shared channel. The channel is
 * ensured on every receive, so on Android 8 and later it exists before the first post.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using DallaVik.Droid.App.Enums;

namespace DallaVik.Droid.UI.Notifications
{
    /// <summary>
    /// Also registered for boot completion; that intent carries no class extra, so it only creates
    /// the channel and returns.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    public class NotificationPublisher : BroadcastReceiver
    {
        public const string CHANNEL_ID = "DALLAVIK";

        public override void OnReceive(Context context, Intent intent)
        {
            var notificationManager = NotificationManagerCompat.From(context);
            CreateNotificationChannel(context);

            var notificationClassString = intent.GetStringExtra(EIntentExtra.NotificationType.ToString());
            if (string.IsNullOrEmpty(notificationClassString))
                return;

            // Only concrete subclasses of BaseNotification are created; an unknown name, an
            // abstract class or an unrelated type ends the call without posting anything.
            var notificationType = Type.GetType(notificationClassString);
            if (notificationType == null || notificationType.IsAbstract ||
                !typeof(BaseNotification).IsAssignableFrom(notificationType))
                return;

            // A missing id defaults to 0; posting with an id that is already shown replaces that
            // notification instead of adding a second one.
            var notificationId = intent.GetIntExtra(EIntentExtra.NotificationId.ToString(), 0);
            var notification = (BaseNotification) Activator.CreateInstance(notificationType);

            notificationManager.Notify(notificationId, GetNotification(notification, context));
        }

        private Notification GetNotification(BaseNotification notification, Context context)
        {
            var title = notification.GetDictionaryTitle();
            var body = notification.GetDictionaryBody();

            var bigTextStyle = new NotificationCompat.BigTextStyle().BigText(body);

            var largeIcon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.norralinLogoRedBackground);

            var builder = new NotificationCompat.Builder(context, CHANNEL_ID);
            builder.SetAutoCancel(true)
                .SetDefaults((int)NotificationDefaults.All)
                .SetPriority((int)NotificationPriority.High)
                .SetSmallIcon(Resource.Drawable.icon_norralin_small)
                .SetLargeIcon(largeIcon)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetStyle(bigTextStyle);

            // Tapping opens the subclass's activity, and auto-cancel removes the notification
            // after the tap.
            builder.SetContentIntent(notification.GetPendingIntent());

            return builder.Build();
        }


        private void CreateNotificationChannel(Context context)
        {
            // Channels exist only from API 26; on older versions the builder's channel id is
            // ignored and priority and defaults apply instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channel = new NotificationChannel(CHANNEL_ID,
                    context.Resources.GetString(Resource.String.notification_channel_name),
                    NotificationImportance.Default);

                var notificationManager = (NotificationManager) context.GetSystemService(Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
        }
    }
}
