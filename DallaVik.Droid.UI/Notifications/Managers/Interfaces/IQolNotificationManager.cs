/*
 * Adds no members to IBaseNotificationManager; it only gives it a separate type.
 */
namespace DallaVik.Droid.UI.Notifications.Managers.Interfaces
{
    public interface IQolNotificationManager : IBaseNotificationManager
    {
    }
}
