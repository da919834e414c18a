/*
 * One answer: the question's id and the integer value given for it.
 */
namespace DallaVik.Business.Models.Qol
{
    public class QolAnswerModel
    {
        public int QuestionId { get; set; }
        public int Answer { get; set; }
    }
}
