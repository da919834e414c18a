/*
 * Supplies the QoL chart settings to the shared questionnaire chart builder. The measurement id
 * comes from constants; title, colour, unit symbol and abbreviation come from dictionary keys.
 * None of these values is cached, so every property read repeats the dictionary lookup.
 */
using System.Collections.Generic;
using DallaVik.Business.Constants;
using DallaVik.Business.Helpers.Measurement.Interfaces;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Entities;

namespace DallaVik.Business.Helpers.Measurement
{
    public class QolChartModelBuilder : QuestionnaireChartModelBuilder, IQolChartModelBuilder
    {
        public QolChartModelBuilder(IDictionaryItemService dictionary) : base(dictionary)
        {
        }

        protected override int MeasurementId => Constants.Constants.QolMeasurementId;

        protected override string ChartTitle => Dictionary.Get("MyDataQoLChartTitle");

        protected override string Colour => Dictionary.Get("MyDataQoLChartColour");

        protected override string UnitOfMeasurementSymbol => Dictionary.Get("MyDataQoLChartMeasurementSymbol");

        protected override string Abbreviation => Dictionary.Get("MyDataQoLChartAbbreviation");
    }
}
