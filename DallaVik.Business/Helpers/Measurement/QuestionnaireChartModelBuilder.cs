/*
 * Turns questionnaire answer sets into the model for a single-line chart. Subclasses supply the
 * measurement id and the title, colour, unit and abbreviation text. GetMeasurementGroupModel
 * builds one measurement whose axis runs from zero to a maximum derived from the questionnaire,
 * wraps it in one group, and adds one data point per answer set whose value is the sum of that
 * set's answers. The same MeasurementModel instance is placed in the group, in the data list and
 * in the result.
 */
using System.Collections.Generic;
using System.Linq;
using DallaVik.Business.Constants;
using DallaVik.Business.Helpers.Measurement.Interfaces;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Entities;

namespace DallaVik.Business.Helpers.Measurement
{
    public abstract class QuestionnaireChartModelBuilder
    {
        /// <summary>
        /// Dictionary service that subclasses read their chart text from.
        /// </summary>
        protected readonly IDictionaryItemService Dictionary;

        protected QuestionnaireChartModelBuilder(IDictionaryItemService dictionary)
        {
            Dictionary = dictionary;
        }

        protected abstract int MeasurementId { get; }
        protected abstract string ChartTitle { get; }
        protected abstract string UnitOfMeasurementSymbol { get; }
        protected abstract string Abbreviation { get; }
        protected abstract string Colour { get; }

        /// <summary>
        /// Reads each abstract text property more than once, so each call repeats the dictionary
        /// lookups.
        /// </summary>
        public MyDataMeasurementGroupModel GetMeasurementGroupModel(QolQuestionnaireModel questionnaire, IEnumerable<QolAnswerSet> answerSets)
        {
            // The axis maximum is question count times option count: 3 sections of 4 questions
            // with 5 answer options give 12 × 5 = 60. Null QuestionSections, Questions or Answers
            // would throw here.
            var measurement = new MeasurementModel {
                Id = MeasurementId, 
                DisplayName = ChartTitle, 
                LineColor = Colour,
                UnitOfMeasurementSymbol = UnitOfMeasurementSymbol, 
                MinimumValue = 0, 
                MaximumValue = questionnaire.QuestionSections.Sum(a => a.Questions.Count()) * questionnaire.Answers.Count(),
                IsStaticYAxis = true
            };
            var measurementGroup = new MeasurementGroupModel
            {
                Abbreviation = Abbreviation,
                Colour = Colour,
                DisplayName = ChartTitle,
                Measurements = new List<MeasurementModel> {measurement}
            };

            // Points keep the order of answerSets; nothing here sorts them.
            var dataPoints = new List<MeasurementDataModel>();

            foreach (var answerSet in answerSets)
            {
                // LocalDateTime takes the offset into account and gives the device's local time.
                // Value adds the raw answer integers, so answers 2, 3 and 4 give 9, and an empty set
                // gives 0.
                var dataPoint = new MeasurementDataModel
                {
                    DateModified = answerSet.DateModified.LocalDateTime,
                    Date = answerSet.DateCreated.LocalDateTime,
                    Id = answerSet.Id,
                    IsSynced = answerSet.IsSynced,
                    MeasurementId = MeasurementId,
                    Value = answerSet.Answers.Sum(a => a.Answer)
                };
                dataPoints.Add(dataPoint);
            }

            // A single MyDataModel pairs the one measurement with every data point.
            var measurements = new List<MyDataModel>
            {
                new MyDataModel
                {
                    DataPoints = dataPoints,
                    Measurement = measurement
                }
            };

            return new MyDataMeasurementGroupModel
            {
                MeasurementGroup = measurementGroup,
                Measurements = measurements,
                Measurement = measurement
            };
        }
    }
}
