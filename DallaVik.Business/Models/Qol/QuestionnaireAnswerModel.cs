/*
 * One answer option: its id, its label and the integer value it carries.
 */
namespace DallaVik.Business.Models.Qol
{
    public class QuestionnaireAnswerModel
    {
        public string DisplayText { get; set; }
        public int Id { get; set; }
        public int AnswerValue { get; set; }
    }
}
