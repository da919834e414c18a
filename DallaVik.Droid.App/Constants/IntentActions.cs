/*
 * Names the custom intent action string used for logout.
 */
namespace DallaVik.Droid.App.Constants
{
    public static class IntentActions
    {
        public const string Logout = "com.norlalor.dallavik.logout";
    }
}
