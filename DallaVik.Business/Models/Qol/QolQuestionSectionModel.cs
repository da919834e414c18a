/*
 * A named, sortable group of questions; the chart builder counts every section's questions to size
 * the chart's axis.
 */
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models.Qol
{
    public class QolQuestionSectionModel
    {
        public int Id { get; set; }
        public string SectionName { get; set; }
        public IEnumerable<QolQuestionModel> Questions { get; set; }
        public int Sort { get; set; }
    }
}
