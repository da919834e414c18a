/*
 * Runs a logout callback, passed in at construction, on any broadcast received; the parameterless
 * constructor leaves it null, so receiving then does nothing.
 */
using System;
using Android.Content;

namespace DallaVik.Droid.App.BroadcastReceivers
{
    [BroadcastReceiver]
    public class AuthenticationBroadcastReceiver : BroadcastReceiver
    {
        readonly Action _logoutAction;

        public AuthenticationBroadcastReceiver(Action LogoutAction)
        {
            _logoutAction = LogoutAction;
        }

        public AuthenticationBroadcastReceiver() { }

        public override void OnReceive(Context context, Intent intent)
        {
            _logoutAction?.Invoke();
        }
    }
}
