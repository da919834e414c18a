/*
 * Two request codes: storage permission is 0, registering a pending intent is 1.
 */
namespace DallaVik.Droid.App.Enums
{
    public enum ERequestCodes
    {
        WriteExternalStoragePermission,
        RegisterActivityPendingIntent,
    }
}
