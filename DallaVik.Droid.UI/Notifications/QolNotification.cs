/*
 * Notification content for the QOL questionnaire: dictionary texts keyed for QOL, and a tap opens
 * TakeQolActivity.
 */
using System;
using DallaVik.Droid.UI.Activities.QOL;

namespace DallaVik.Droid.UI.Notifications
{ 
    public class QolNotification : BaseNotification
    {
        public override string GetDictionaryBody()
        {
            return Dictionary.Get("AppNotificationQolBodyText");
        }

        public override string GetDictionaryTitle()
        {
            return Dictionary.Get("AppNotificationQolTitleText");
        }

        public override Type GetPendingIntentActivityType()
        {
            // The pending intent starts this type directly.
            return typeof(TakeQolActivity);
        }
    }
}
