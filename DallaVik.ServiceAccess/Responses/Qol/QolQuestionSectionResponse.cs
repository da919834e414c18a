/*
 * A section with patient and carer headings, its questions and an Order value.
 */
using System.Collections.Generic;

namespace DallaVik.ServiceAccess.Responses.Qol
{
    public class QolQuestionSectionResponse
    {
        public int Id { get; set; }
        public string SectionText { get; set; }
        public string CarerSectionText { get; set; }
        public IEnumerable<QolQuestionResponse> Questions { get; set; }
        public int Order { get; set; }
    }
}
