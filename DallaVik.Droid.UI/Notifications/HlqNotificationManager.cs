/*
 * Supplies the three values the shared base manager needs for the Hlq reminder: the Hlq
 * notification class name, its notification type and the Hlq questionnaire id. The constructor
 * forwards both dependencies unchanged to the base.
 */
using DallaVik.Business.Interfaces;
using DallaVik.DataAccess.Interfaces;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;

namespace DallaVik.Droid.UI.Notifications
{
    public class HlqNotificationManager : BaseNotificationManager, IHlqNotificationManager
    {
        public HlqNotificationManager(IQuestionnaireService questionnaireService,
            IQuestionnaireAnswerSetRepository questionnaireAnswerSetRepository)
            : base(questionnaireService, questionnaireAnswerSetRepository)
        {
        }

        protected override string GetNotificationClassType()
        {
            return typeof(HlqNotification).FullName;
        }

        protected override ENotificationType GetNotificationId()
        {
            return ENotificationType.Hlq;
        }

        protected override int GetQuestionnaireId()
        {
            // The service result is nullable here, so -1 is returned whenever it yields null.
            return QuestionnaireService.GetHlqQuestionnaireId() ?? -1;
        }
    }
}
