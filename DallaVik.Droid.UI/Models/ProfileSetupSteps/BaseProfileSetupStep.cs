/*
 * Represents each profile setup step as an object that pairs an EProfileSetupStep value with the
 * activity that shows it and a feature check saying whether the step is turned on. The abstract
 * base only stores the features service. Each subclass hardwires its enum value, its activity type
 * and the matching IsProfileSetup…Enabled call. A caller can hold a list of steps, skip those that
 * are not enabled and start the activity given by GetActivityType.
 */
using System;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.ProfileSetup;

namespace DallaVik.Droid.UI.Models.ProfileSetupSteps
{
	public abstract class BaseProfileSetupStep
	{
		protected IFeaturesService FeaturesService { get; set; }

		protected BaseProfileSetupStep(IFeaturesService featuresService)
		{
			FeaturesService = featuresService;
		}

		/// <summary>
		/// Fixed per subclass; identifies the step independently of the activity that shows it.
		/// </summary>
		public abstract EProfileSetupStep ProfileSetupStep { get; }

		/// <summary>
		/// Evaluated through the features service on every call rather than stored at construction,
		/// so the result follows the current feature state.
		/// </summary>
		public abstract bool IsStepEnabled();

		/// <summary>
		/// Returns the activity class for the step; nothing here starts it.
		/// </summary>
		public abstract Type GetActivityType();
	}

	public class InterestProfileSetupStep : BaseProfileSetupStep
	{
		public InterestProfileSetupStep(IFeaturesService featuresService) : base(featuresService)
		{
		}

		public override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.Interests;

		public override Type GetActivityType() => typeof(SetupInterestsActivity);

		public override bool IsStepEnabled() => FeaturesService.IsProfileSetupInterestsEnabled();
	}

	public class ProfileDetailsSetupStep : BaseProfileSetupStep
	{
		public ProfileDetailsSetupStep(IFeaturesService featuresService) : base(featuresService)
		{
		}

		public override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.YourDetails;

		public override Type GetActivityType() => typeof(SetupYourDetailsActivity);

		public override bool IsStepEnabled() => FeaturesService.IsProfileSetupYourDetailsEnabled();
	}

	public class QolSetupStep : BaseProfileSetupStep
	{
		public QolSetupStep(IFeaturesService featuresService) : base(featuresService)
		{
		}

		public override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.Qol;

		public override Type GetActivityType() => typeof(SetupQolActivity);

		public override bool IsStepEnabled() => FeaturesService.IsProfileSetupQolEnabled();
	}

	public class AddPatientProfileSetupStep : BaseProfileSetupStep
	{
		public AddPatientProfileSetupStep(IFeaturesService featuresService) : base(featuresService)
		{
		}

		public override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.AddPatient;

		/// <summary>
		/// The add-patient step is shown by SetupMemberLinkActivity, so this step and the
		/// member-link screen are the same activity.
		/// </summary>
		public override Type GetActivityType() => typeof(SetupMemberLinkActivity);

		public override bool IsStepEnabled() => FeaturesService.IsProfileSetupAddPatientEnabled();
	}

	public class HlqSetupStep : BaseProfileSetupStep
	{
		public HlqSetupStep(IFeaturesService featuresService) : base(featuresService)
		{
		}

		public override EProfileSetupStep ProfileSetupStep => EProfileSetupStep.Hlq;

		public override Type GetActivityType() => typeof(SetupHlqActivity);

		public override bool IsStepEnabled() => FeaturesService.IsProfileSetupHlqEnabled();
	}
}
