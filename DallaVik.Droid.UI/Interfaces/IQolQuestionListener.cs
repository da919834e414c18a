/*
 * A callback contract for being told that an answer changed; no details about the change are
 * passed.
 */
namespace DallaVik.Droid.UI.Interfaces
{
    public interface IQolQuestionListener
    {
        void AnswerChanged();
    }
}
