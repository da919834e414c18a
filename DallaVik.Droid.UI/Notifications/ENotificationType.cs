/*
 * Lists the two notification kinds, Qol and Hlq.
 */
namespace DallaVik.Droid.UI.Notifications
{
    public enum ENotificationType
    {
        Qol,
        Hlq
    }
}
