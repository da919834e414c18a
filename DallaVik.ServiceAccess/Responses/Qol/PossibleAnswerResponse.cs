/*
 * One answer option: the numeric value that gets recorded and its display text.
 */
namespace DallaVik.ServiceAccess.Responses.Qol
{
    public class PossibleAnswerResponse
    {
        public int Id { get; set; }
        public int AnswerValue { get; set; }
        public string DisplayText { get; set; }
    }
}
