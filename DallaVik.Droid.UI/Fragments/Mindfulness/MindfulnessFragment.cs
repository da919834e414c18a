/*
 * Shows the mindfulness tab: a horizontal row of recommended modules, a vertical list of all
 * modules, and a radio group that picks a male or female voice. The module lists arrive through
 * the constructor and later through UpdateMindfulnessModules, each going to its own adapter.
 * SetUpMindfulnessVoiceToggle must run before the adapters are created, because it reloads
 * _currentUser and both adapters take their starting voice from that user. Changing the voice
 * saves it through the user service and pushes it to both adapters and, through the dashboard
 * event handler, to the home screen.
 */
using System.Collections.Generic;

namespace DallaVik.Droid.UI.Fragments.Mindfulness
{
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using App.Enums;
    using DallaVik.Business.Enum;
    using DallaVik.Business.Interfaces;
    using DallaVik.Business.Models;
    using DallaVik.Business.Models.Mindfulness;
    using Interfaces;
    using Adapters.Settings;
    using Adapters.Mindfulness;
    using Android.Support.V7.Widget;

    public class MindfulnessFragment : DashboardFragment
    {
        private readonly IDashboardEventHandler _dashboardEventHandler;
        private readonly IMindfulnessModuleService _mindfulnessModuleService;
        private readonly IUserService _userService;

        /// <summary>
        /// Replaced by UpdateMindfulnessModules, while the readonly full list keeps its constructor
        /// value.
        /// </summary>
        private List<MindfulnessModuleModel> _recommendedMindfulnessModules;
        private readonly List<MindfulnessModuleModel> _allMindfulnessModules;

        private MindfulnessModuleAdapter _allMindfulnessAdapter;
        private MindfulnessModuleAdapter _recommendedMindfulnessAdapter;

        private RadioButton _male;
        private RadioButton _female;

        private UserModel _currentUser;

        /// <summary>
        /// Stores the services and the initial module lists; no view work happens until
        /// OnCreateView.
        /// </summary>
        public MindfulnessFragment(IDashboardEventHandler dashboardEventHandler, string name, IDictionaryItemService dictionary, IUserService userService, IMindfulnessModuleService mindfulnessModuleService, UserModel user, List<MindfulnessModuleModel> allMindfulnessModules, List<MindfulnessModuleModel> recommendedMindfulnessModules) : base(name, dictionary)
        {
            _dashboardEventHandler = dashboardEventHandler;
            _userService = userService;
            _mindfulnessModuleService = mindfulnessModuleService;
            _currentUser = user;
            _allMindfulnessModules = allMindfulnessModules;
            _recommendedMindfulnessModules = recommendedMindfulnessModules;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);          
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentMindfulness, container, false);

            SetUpMindfulnessVoiceToggle(view);

            view.FindViewById<TextView>(Resource.Id.FragmentAllMindfulnessTitle).Text = Dictionary.Get("AllMindfulnessModulesTitle");
           
            CreateRecommendedMindfulnessCards(view.FindViewById<LinearLayout>(Resource.Id.FragmentMindfulnessContentLayout));
            CreateAllMindfulnessCards(view);

            return view;
        }

        private void SetUpMindfulnessVoiceToggle(View view)
        {
            view.FindViewById<TextView>(Resource.Id.FragmentMindfulnessVoiceToggleText).Text = Dictionary.Get("MindfulnessVoiceToggleLabel");


            _female = view.FindViewById<RadioButton>(Resource.Id.FragmentSettingsFemale);
            // The tags carry the voice enum names, but the change handler decides by comparing
            // ids, not tags.
            _female.Tag = EVoiceType.Female.ToString();
            _female.Text = Dictionary.Get("GenderFemale");

            _male = view.FindViewById<RadioButton>(Resource.Id.FragmentSettingsMale);
            _male.Tag = EVoiceType.Male.ToString();
            _male.Text = Dictionary.Get("GenderMale");

            var voiceToggle = view.FindViewById<RadioGroup>(Resource.Id.FragmentSettingsGenderRadioGroup);

            // Replaces the user given to the constructor with the service's current user, so the
            // toggle and both adapters reflect the stored preference.
            _currentUser = _userService.GetCurrentUser();

            // The radio state is set before CheckedChange is subscribed, so the initial check does
            // not save the preference again.
            if (_currentUser.MaleAudioGenderPreference)
            {
                //Male
                _male.Checked = true;
            }
            else
            {
                _female.Checked = true;
            }

            voiceToggle.CheckedChange += (sender, e) =>
            {
                // Any checked id other than the male button's counts as female.
                var male = _male.Id == e.CheckedId;

                _userService.SetAudioGender(male);

                _allMindfulnessAdapter.UpdateMaleVoice(male);
                _recommendedMindfulnessAdapter.UpdateMaleVoice(male);
                _dashboardEventHandler.UpdateMaleVoiceOnHome(male);
            };
        }

        private void CreateRecommendedMindfulnessCards(ViewGroup parent)
        {
            // Inflating with a null parent drops the layout's root parameters, so full-width,
            // wrap-height parameters are set here before the block is added to parent.
            View view = LayoutInflater.Inflate(Resource.Layout.LayoutRecommendedMindfulnessCards, null);
            view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            view.FindViewById<TextView>(Resource.Id.FragmentHomePageTitle).Text = Dictionary.Get("DashboardRecommendedMindfulnessTitle");

            view.FindViewById<TextView>(Resource.Id.RecommendedMindfulnessSeeMore).Visibility = ViewStates.Gone;
           
            var recyclerview = view.FindViewById<RecyclerView>(Resource.Id.FragmentMindfulnessRecyclerView);

            // Vertical cards in a horizontal list; unfavouriting leaves a card in place, and
            // favourite clicks refresh the dashboard's mindfulness data.
            var settings = new MindfulnessAdapterSettings
            {
                CardType = EMindfulnessCardType.Vertical,
                RemoveOnUnfavourite = false,
                FavouritesClickCallback = _dashboardEventHandler.UpdateMindfulnessData
            };

            _recommendedMindfulnessAdapter = new MindfulnessModuleAdapter(Activity, _dashboardEventHandler,_mindfulnessModuleService, _recommendedMindfulnessModules, settings, _currentUser.MaleAudioGenderPreference, DisableToggle) { };

            // With change animations off, item updates such as a voice change redraw without the
            // default cross-fade.
            var lm = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            ((SimpleItemAnimator)recyclerview.GetItemAnimator()).SupportsChangeAnimations = false;
            recyclerview.SetLayoutManager(lm);
            recyclerview.SetAdapter(_recommendedMindfulnessAdapter);

            parent.AddView(view);
        }
        
        private void CreateAllMindfulnessCards(View view)
        {
            var recyclerview = view.FindViewById<RecyclerView>(Resource.Id.FragmentAllMindfulnessRecyclerView);

            // Large cards, with the same favourite behaviour as the recommended row.
            var settings = new MindfulnessAdapterSettings
            {
                CardType = EMindfulnessCardType.Large,
                RemoveOnUnfavourite = false,
                FavouritesClickCallback = _dashboardEventHandler.UpdateMindfulnessData,
            };
            _allMindfulnessAdapter = new MindfulnessModuleAdapter(Activity, _dashboardEventHandler, _mindfulnessModuleService, _allMindfulnessModules, settings, _currentUser.MaleAudioGenderPreference, DisableToggle) { };

            var lm = new LinearLayoutManager(Activity);
            ((SimpleItemAnimator)recyclerview.GetItemAnimator()).SupportsChangeAnimations = false;
            recyclerview.SetLayoutManager(lm);
            recyclerview.SetAdapter(_allMindfulnessAdapter);
            // With nested scrolling off, the list scrolls with its enclosing scrolling layout
            // instead of on its own.
            recyclerview.NestedScrollingEnabled = false;
        }

        /// <summary>
        /// Passed to both adapters as a callback. Despite the name, true enables both radio buttons
        /// and false disables them, and the change is posted to the UI thread so it can be called
        /// from other threads.
        /// </summary>
        private void DisableToggle(bool enabled)
        {
            Activity.RunOnUiThread(() =>
            {
                _male.Enabled = enabled;
                _female.Enabled = enabled;
            });

        }

        /// <summary>
        /// Posts both adapter updates to the UI thread; only the recommended list is also stored in
        /// its field, while the full list goes straight to its adapter.
        /// </summary>
        public void UpdateMindfulnessModules(List<MindfulnessModuleModel> allMindfulnessModules,List<MindfulnessModuleModel> recommendedMindfulnessModules)
        {
            _recommendedMindfulnessModules = recommendedMindfulnessModules;
            Activity.RunOnUiThread(() =>
            {
                _recommendedMindfulnessAdapter.UpdateModules(recommendedMindfulnessModules);
                _allMindfulnessAdapter.UpdateModules(allMindfulnessModules);
            });
        }
    }
}
