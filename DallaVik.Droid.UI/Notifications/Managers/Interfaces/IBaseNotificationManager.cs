/*
 * A contract for scheduling and cancelling a notification, each call given an Android Context to
 * work with.
 */
using Android.Content;

namespace DallaVik.Droid.UI.Notifications.Managers.Interfaces
{
    public interface IBaseNotificationManager
    {
        void ScheduleNotification(Context context);

        void CancelNotification(Context context);
    }
}
