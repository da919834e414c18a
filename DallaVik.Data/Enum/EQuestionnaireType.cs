/*
 * Questionnaire kinds; Qol is the zero value, so it is the default.
 */
namespace DallaVik.Data.Enum
{
    public enum EQuestionnaireType
    {
        Qol,
        Hlq
    }
}
