/*
 * One question's id, text and sort position within its section.
 */
namespace DallaVik.Business.Models.Qol
{
    public class QolQuestionModel
    {
        public int Id { get; set; }
        public string Question { get; set; }
        public int Sort { get; set; }
    }
}
