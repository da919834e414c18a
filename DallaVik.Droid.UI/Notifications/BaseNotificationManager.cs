/*
 * Schedules and cancels one questionnaire reminder per subclass through AlarmManager. The reminder
 * time comes from the last submission date in the answer repository. When the alarm fires, the
 * broadcast goes to NotificationPublisher with the subclass's notification id and class name.
 * Subclasses supply those values and the questionnaire id, which also serves as the alarm's
 * request code.
 */
using System;
using Android.App;
using Android.Content;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.DataAccess.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;
using Java.Lang;

namespace DallaVik.Droid.UI.Notifications
{ 
    public abstract class BaseNotificationManager : IBaseNotificationManager
    {
        #region Fields

        private readonly IQuestionnaireAnswerSetRepository _questionnaireAnswerSetRepository;
        protected readonly IQuestionnaireService QuestionnaireService;

        #endregion

        #region Abstract members

        protected abstract string GetNotificationClassType();
        protected abstract ENotificationType GetNotificationId();
        protected abstract int GetQuestionnaireId();

        #endregion

        #region Constructor

        protected BaseNotificationManager(IQuestionnaireService questionnaireService,
            IQuestionnaireAnswerSetRepository questionnaireAnswerSetRepository)
        {
            QuestionnaireService = questionnaireService;
            _questionnaireAnswerSetRepository = questionnaireAnswerSetRepository;
        }

        #endregion

        #region Schedule

        /// <summary>
        /// The delay is in milliseconds from now. An Rtc alarm uses wall-clock time and does not
        /// wake the device, so it fires when the device is next awake.
        /// </summary>
        public void ScheduleNotification(Context context, long delay)
        {
            var pendingIntent = CreatePendingIntent(context);

            var timeToDelay = JavaSystem.CurrentTimeMillis() + delay;

            var alarmManager = (AlarmManager) context.GetSystemService(Context.AlarmService);
            alarmManager.Set(AlarmType.Rtc, timeToDelay, pendingIntent);
        }

        private PendingIntent CreatePendingIntent(Context context)
        {
            var notificationIntent = new Intent(context, typeof(NotificationPublisher));
            notificationIntent.PutExtra(EIntentExtra.NotificationId.ToString(), (int) GetNotificationId());
            notificationIntent.PutExtra(EIntentExtra.NotificationType.ToString(), GetNotificationClassType());

            // The request code is the questionnaire id, and CancelCurrent voids any earlier
            // matching intent, so each questionnaire has at most one live reminder and
            // rescheduling replaces it.
            return PendingIntent.GetBroadcast(context, GetQuestionnaireId(), notificationIntent,
                PendingIntentFlags.CancelCurrent);
        }

        #endregion

        #region Cancel

        public void CancelNotification(Context context)
        {
            var pendingIntent = CreatePendingIntent(context);
            // The freshly built intent matches the scheduled one, so cancelling both it and the
            // alarm removes the pending reminder.
            pendingIntent.Cancel();

            var alarmManager = (AlarmManager) context.GetSystemService(Context.AlarmService);
            alarmManager.Cancel(pendingIntent);
        }

        #endregion

        #region Logic

        public void ScheduleNotification(Context context)
        {
            var lastQuestionnaireEntryDate = _questionnaireAnswerSetRepository.GetLastSubmittedDate(GetQuestionnaireId());
            var timeToDelay = GetNotificationDelay(lastQuestionnaireEntryDate);

            ScheduleNotification(context, (long) timeToDelay.TotalMilliseconds);
        }

        public TimeSpan GetNotificationDelay(DateTimeOffset? lastQuestionnaireEntryDate)
        {
            // A questionnaire that was never submitted gets a reminder almost at once.
            if (lastQuestionnaireEntryDate == null)
                return TimeSpan.FromSeconds(5);

            var lastEntryDate = lastQuestionnaireEntryDate.Value.UtcDateTime;
            // Example: if the delay constant were 7 days and the last entry was 3 days ago, this
            // gives about 4 days. An entry 10 days ago gives minus 3 days, which is clamped below
            // to 5 seconds.
            var timeToDelay = lastEntryDate.AddDays(Constants.QuestionnaireNotificationDelay) - DateTime.UtcNow;

            if (timeToDelay.TotalMilliseconds < 0)
                timeToDelay = TimeSpan.FromSeconds(5);

            return timeToDelay;
        }

        #endregion
    }
}
