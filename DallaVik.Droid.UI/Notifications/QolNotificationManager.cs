/*
 * Supplies the three values the shared base manager needs for the quality-of-life reminder: the
 * notification class name, its notification type and the questionnaire id. The constructor
 * forwards both dependencies unchanged to the base.
 */
using DallaVik.Business.Interfaces;
using DallaVik.DataAccess.Interfaces;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;

namespace DallaVik.Droid.UI.Notifications
{
    public class QolNotificationManager : BaseNotificationManager, IQolNotificationManager
    {
        public QolNotificationManager(IQuestionnaireService questionnaireService,
            IQuestionnaireAnswerSetRepository questionnaireAnswerSetRepository)
            : base(questionnaireService, questionnaireAnswerSetRepository)
        {
        }

        protected override string GetNotificationClassType()
        {
            // FullName gives the namespace-qualified type name, not just the bare class name.
            return typeof(QolNotification).FullName;
        }

        protected override ENotificationType GetNotificationId()
        {
            return ENotificationType.Qol;
        }

        protected override int GetQuestionnaireId()
        {
            return QuestionnaireService.GetQolQuestionnaireId();
        }
    }
}
