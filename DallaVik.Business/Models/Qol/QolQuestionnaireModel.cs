/*
 * A questionnaire built from sections of questions, plus one shared list of answer options and an
 * IsHlq flag; the chart builder multiplies question count by option count.
 */
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models.Qol
{
    public class QolQuestionnaireModel
    {
        public int Id { get; set; }
        public IEnumerable<QolQuestionSectionModel> QuestionSections { get; set; }
        public IEnumerable<QuestionnaireAnswerModel> Answers { get; set; }
        public bool IsHlq { get; set; }
    }
}
