/*
 * Adapts a .NET Action to Android's dialog dismiss and cancel listener interfaces, so one callback
 * can be set for either event.
 */
using System;
using Android.Content;
using Java.Lang;

namespace DallaVik.Droid.UI.Listeners
{
    public abstract class DialogListeners
    {
        protected DialogListeners()
        {
        }

        /// <summary>
        /// Derives from Java.Lang.Object so the Android runtime can call it; both events run the
        /// same action.
        /// </summary>
        public sealed class OnDismissCancelListener : Java.Lang.Object, IDialogInterfaceOnDismissListener,
            IDialogInterfaceOnCancelListener
        {
            private readonly Action action;

            public OnDismissCancelListener(Action action)
            {
                this.action = action;
            }

            public void OnDismiss(IDialogInterface dialog)
            {
                action();
            }

            public void OnCancel(IDialogInterface dialog)
            {
                action();
            }
        }
    }
}
