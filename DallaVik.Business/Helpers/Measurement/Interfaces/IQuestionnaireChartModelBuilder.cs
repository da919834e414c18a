/*
 * Contract for turning a questionnaire and its answer sets into one chart group with one line of
 * data points.
 */
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Entities;
using System.Collections.Generic;

namespace DallaVik.Business.Helpers.Measurement.Interfaces
{
    public interface IQuestionnaireChartModelBuilder
    {
        MyDataMeasurementGroupModel GetMeasurementGroupModel(QolQuestionnaireModel questionnaire, IEnumerable<QolAnswerSet> answerSets);
    }
}
