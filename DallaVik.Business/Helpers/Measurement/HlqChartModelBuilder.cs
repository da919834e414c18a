/*
 * Supplies the HLQ chart settings to the shared questionnaire chart builder. The measurement id is
 * a fixed constant, while the title, colour, unit symbol and abbreviation are fetched from the
 * dictionary service by key. Each text property calls Dictionary.Get again every time it is read.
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
    public class HlqChartModelBuilder : QuestionnaireChartModelBuilder, IHlqChartModelBuilder
    {
        public HlqChartModelBuilder(IDictionaryItemService dictionary) : base(dictionary)
        {
        }

        protected override int MeasurementId => Constants.Constants.HlqMeasurementId;
        protected override string ChartTitle => Dictionary.Get("MyDataHlqChartTitle");

        protected override string Colour => Dictionary.Get("MyDataHlqChartColour");

        protected override string UnitOfMeasurementSymbol => Dictionary.Get("MyDataHlqChartMeasurementSymbol");

        protected override string Abbreviation => Dictionary.Get("MyDataHlqChartAbbreviation");
    }
}
