/*
 * One question, with separate carer wording and an Order value.
 */
namespace DallaVik.ServiceAccess.Responses.Qol
{
    public class QolQuestionResponse
    {
        public int Id { get; set; }
        public string QuestionText { get; set; }
        public string CarerQuestionText { get; set; }
        public int Order { get; set; }
    }
}
