using System.Collections.Generic;
using Android.Content;
using System.Linq;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.Models.ProfileSetupSteps;

namespace DallaVik.Droid.UI.Helpers
{
    public class ProfileSetupStepsHelper : IProfileSetupStepsHelper
    {
        private readonly IUserService _userService;
        private readonly List<BaseProfileSetupStep> ProfileSetupSteps = new List<BaseProfileSetupStep>();

        public ProfileSetupStepsHelper(IFeaturesService featuresService, IUserService userService)
        {
            _userService = userService;

            ProfileSetupSteps.Add(new ProfileDetailsSetupStep(featuresService));
            ProfileSetupSteps.Add(new AddPatientProfileSetupStep(featuresService));
            ProfileSetupSteps.Add(new QolSetupStep(featuresService));
            ProfileSetupSteps.Add(new HlqSetupStep(featuresService));
            ProfileSetupSteps.Add(new InterestProfileSetupStep(featuresService));
        }

        // Get first profile setup step that is enabled
        public Intent GetFirstStepIntent(Context context)
        {
            var firstStep = ProfileSetupSteps.FirstOrDefault(a => a.IsStepEnabled());

            if (firstStep != null)
            {
                return new Intent(context, firstStep.GetActivityType());
            }

            // No enabled steps found, mark profile setup as complete
            _userService.SetProfileSetupComplete(true);

            // Clear activity stack to dashboard
            var intent = new Intent(context, typeof(DashboardActivity));
            intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);

            return intent;
        }

        // Get next profile setup step after current step
        public Intent GetNextStepIntent(Context context, EProfileSetupStep currentStep)
        {
            var index = GetCurrentStepIndex(currentStep);
            var nextSteps = ProfileSetupSteps.Where(a => a.IsStepEnabled());
            var nextIndex = index + 1;

            if (nextIndex < nextSteps.Count())
            {
                // Next profile setup step found, return that step
                var nextStep = nextSteps.ElementAt(nextIndex);
                return new Intent(context, nextStep.GetActivityType());
            }

            // No more enabled steps found, mark profile setup as complete
            _userService.SetProfileSetupComplete(true);

            // Clear activity stack to dashboard
            var intent = new Intent(context, typeof(DashboardActivity));
            intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            intent.PutExtra(EIntentExtra.CameFromSetup.ToString(), true);

            return intent;
        }

        // Get index of step in enabled steps or return -1 if not an enabled step
        public int GetCurrentStepIndex(EProfileSetupStep currentStep)
        {
            var step = ProfileSetupSteps.First(a => a.ProfileSetupStep == currentStep);
            return ProfileSetupSteps.Where(a => a.IsStepEnabled()).ToList().IndexOf(step);
        }

        public int GetStepsCount()
        {
            return ProfileSetupSteps.Count(a => a.IsStepEnabled());
        }
    }
}
