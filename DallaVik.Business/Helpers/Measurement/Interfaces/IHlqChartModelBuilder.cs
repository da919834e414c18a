/*
 * Marker for the health literacy questionnaire chart builder; it adds nothing to the shared
 * questionnaire contract.
 */
namespace DallaVik.Business.Helpers.Measurement.Interfaces
{
    public interface IHlqChartModelBuilder : IQuestionnaireChartModelBuilder
    {
    }
}
