/*
 * Marker for the quality-of-life questionnaire chart builder; it adds nothing to the shared
 * questionnaire contract.
 */
namespace DallaVik.Business.Helpers.Measurement.Interfaces
{
    public interface IQolChartModelBuilder : IQuestionnaireChartModelBuilder
    {
    }
}
