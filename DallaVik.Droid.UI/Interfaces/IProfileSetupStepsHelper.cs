/*
 * Declares the contract for walking a profile setup flow one step at a time, each step returned as
 * an Android intent.
 */
using Android.Content;
using DallaVik.Business.Enum;

namespace DallaVik.Droid.UI.Interfaces
{
    public interface IProfileSetupStepsHelper
    {
        Intent GetFirstStepIntent(Context context);

        /// <summary>
        /// Takes the current step so an implementation can work out which step comes next.
        /// </summary>
        Intent GetNextStepIntent(Context context, EProfileSetupStep currentStep);

        int GetCurrentStepIndex(EProfileSetupStep currentStep);

        int GetStepsCount();
    }
}
