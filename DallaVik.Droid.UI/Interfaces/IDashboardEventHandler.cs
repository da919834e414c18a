/*
 * Dashboard callbacks: one updates mindfulness data, one passes a male-voice flag.
 */
namespace DallaVik.Droid.UI.Interfaces
{
    public interface IDashboardEventHandler
    {
        void UpdateMindfulnessData();
        void UpdateMaleVoiceOnHome(bool isMale);
    }
}
