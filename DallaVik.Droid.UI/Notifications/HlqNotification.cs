/*
 * Notification content for the HLQ questionnaire: dictionary texts keyed for HLQ, and a tap opens
 * TakeHlqActivity.
 */
using System;
using DallaVik.Droid.UI.Activities.QOL;

namespace DallaVik.Droid.UI.Notifications
{ 
    public class HlqNotification : BaseNotification
    {
        public override string GetDictionaryBody()
        {
            // Returns whatever the dictionary service holds for this key.
            return Dictionary.Get("AppNotificationHlqBodyText");
        }

        public override string GetDictionaryTitle()
        {
            return Dictionary.Get("AppNotificationHlqTitleText");
        }

        public override Type GetPendingIntentActivityType()
        {
            return typeof(TakeHlqActivity);
        }
    }
}
