/*
 * Registration step that asks whether the user is a patient or a carer. The continue button starts
 * disabled and becomes enabled after a radio button is checked. Clicking it saves the chosen
 * member type, as the enum name, in shared preferences under UserRole and then runs the action
 * that moves to the next screen. SetupUserType runs before _btn is assigned, but its handler only
 * reads _btn when a choice is made, by which time OnCreateView has set it.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.App.Helpers.Interfaces;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Interfaces;
using System;

namespace DallaVik.Droid.UI.Fragments.Register
{
    public class ChooseRoleFragment : BaseFragment
    {
        private ISharedPreferencesHelper _sharedPreferenceHelper;

        /// <summary>
        /// Supplied by the caller and invoked only after the role has been saved, so the next
        /// screen can read it from preferences.
        /// </summary>
        private Action _startNextActivityAction;

        private Android.Widget.RadioGroup _memberTypeRadioGroup;
        private StateButton _btn;

        public ChooseRoleFragment(
            Action startNextActivityAction,
            ISharedPreferencesHelper sharedPreferenceHelper)
        {
            this._startNextActivityAction = startNextActivityAction;
            this._sharedPreferenceHelper = sharedPreferenceHelper;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_register_choose_role, container, false);
            SetupUserType(view);
            view.FindViewById<Android.Widget.TextView>(Resource.Id.register_role_instructions).TextFormatted = HtmlStringHelpers.FromHtml(Dictionary.Get("RegisterUserTypeInstruction"));
            _btn = view.FindViewById<StateButton>(Resource.Id.register_role_next);
            _btn.SetText(Dictionary.Get("ProfileSetupContinueButtonText"));
            // Keeps the button disabled until the user has picked a role, so a click always
            // follows a choice.
            _btn.Button.Enabled = false;
            _btn.Button.Click += (sender, e) =>
            {
                // The enum is stored by name, for example "Carer", using ToString.
                _sharedPreferenceHelper.SetString(EPreferenceKey.UserRole, GetMemberType(_memberTypeRadioGroup).ToString());
                _startNextActivityAction.Invoke();
            };


            return view;
        }

        private void SetupUserType(View view)
        {

            _memberTypeRadioGroup = view.FindViewById<Android.Widget.RadioGroup>(Resource.Id.profile_setup_user_type);
            Android.Widget.RadioButton btnPatient = view.FindViewById<Android.Widget.RadioButton>(Resource.Id.profile_setup_user_type_patient);
            Android.Widget.RadioButton btnCarer = view.FindViewById<Android.Widget.RadioButton>(Resource.Id.profile_setup_user_type_carer);
            btnPatient.Text = Dictionary.Get("MemberTypeSelectionPatient");
            btnCarer.Text = Dictionary.Get("MemberTypeSelectionCarer");

            // Any check enables the button; it is never disabled again here.
            _memberTypeRadioGroup.CheckedChange += (sender, e) => { _btn.Button.Enabled = true; };
        }

        /// <summary>
        /// Maps the checked radio button's id to a member type. Any id matching neither button,
        /// such as the -1 RadioGroup gives when nothing is checked, falls through to Patient.
        /// </summary>
        private DallaVik.Business.Enum.EMemberType GetMemberType(Android.Widget.RadioGroup memberTypeRadioGroup)
        {
            switch (memberTypeRadioGroup.CheckedRadioButtonId)
            {
                case Resource.Id.profile_setup_user_type_patient:
                    return DallaVik.Business.Enum.EMemberType.Patient;
                case Resource.Id.profile_setup_user_type_carer:
                    return DallaVik.Business.Enum.EMemberType.Carer;
            }
            return DallaVik.Business.Enum.EMemberType.Patient;
        }
    }
}
