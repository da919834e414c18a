/*
 * Shows the dashboard tabs, keeps their data current with the server, and offers a floating button
 * that opens an overlay for entering measurements and taking questionnaires. The constructor
 * resolves every service from the container. OnCreate loads cached mindfulness modules and
 * articles that SetUpViewPager passes to the adapter, then starts a background sync and, after
 * profile setup, finishes any pending caregiver link. Each OnResume runs a chain of server syncs
 * on a background task. After each sync it refreshes one part of the adapter on the UI thread. The
 * shared _hasPaused flag, set by OnPause, stops the chain at the next step and skips UI updates
 * that are still pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVik.Droid.UI.Activities.QOL;
using DallaVik.Droid.UI.Activities.Settings;
using DallaVik.Droid.UI.Adapters.Dashboard;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using Newtonsoft.Json;
using DallaVik.Droid.UI.DependencyResolution;
using DallaVik.Business.DependencyResolution;
using Unity;

namespace DallaVik.Droid.UI.Activities.Dashboard
{
    /// <summary>
    /// SingleTop means a new launch intent that arrives while this activity is on top goes to
    /// OnNewIntent instead of creating a second instance, and the screen is locked to portrait.
    /// </summary>
    [Activity(Theme = "@style/DashboardTheme", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class DashboardActivity : BaseAuthenticatedActivity, IDashboardEventHandler
    {
        #region Resolve Services via Unity DI

        /// <summary>
        /// All services are set only by ResolveDependencies from IoC.Container, so they are ready
        /// before any lifecycle method runs.
        /// </summary>
        private ISyncService _syncService;
        private IMeasurementService _measurementService;
        private IMindfulnessModuleService _mindfulnessModuleService;
        private IArticlesService _articlesService;
        private IUserService _userService;
        private IFavouritesService _favouritesService;
        private IFeaturesService _featuresService;
        private ILinkAccountService _linkAccountService;
        private IQuoteService _quoteService;
        private IQuestionnaireService _questionnaireService;
        private IQolNotificationManager _qolNotificationManager;
        private IHlqNotificationManager _hlqNotificationManager;
        private IAppointmentsService _appointmentService;

        #endregion

        #region Private and Protected Properties

        /// <summary>
        /// Snapshots of the current user and member link read from local services and passed to the
        /// adapter; UpdateUserData and UpdateMemberLink replace them and push the new values to the
        /// adapter.
        /// </summary>
        private UserModel _user;
        private LinkAccountModel _memberLink;
        private Android.Support.V7.Widget.Toolbar _toolBar;
        private ViewPager _viewPager;
        private TabLayout _tabLayout;
        private DashboardAdapter _adapter;
        /// <summary>
        /// Set only by OpenOverlay and CloseOverlay; it decides what the FAB click and the back
        /// button do, and whether OnResume shows the data banner.
        /// </summary>
        private bool _isOverlayVisible;
        private RelativeLayout _overlay;
        private FloatingActionButton _fab;
        private Animation _rotateForwards;
        private Animation _rotateBackwards;
        /// <summary>
        /// Lists handed to the adapter at creation; the Update methods re-read them from the
        /// services after a sync.
        /// </summary>
        private List<MindfulnessModuleModel> _allMindfulnessModules;
        private List<MindfulnessModuleModel> _recommendedMindfulnessModules;
        private List<ArticlePreviewModel> _recommendedArticles;

        /// <summary>
        /// Both flags come from launch intent extras and default to false when the extra is absent.
        /// </summary>
        private bool _cameFromSetup;
        private bool _cameFromLogin;
        /// <summary>
        /// Written on the UI thread by OnPause and OnResume and read by the background sync chain
        /// started in OnResume.
        /// </summary>
        private bool _hasPaused;

        #endregion

        public DashboardActivity() : base()
        {
            try
            {
                // If any resolve throws, the container is initialized for the user last stored in
                // shared preferences and resolution is retried; a second failure propagates out of
                // the constructor.
                ResolveDependencies();
            }
            catch (Exception)
            {
                AndroidIoC.InitializeForUser(new SharedPreferencesHelper(Android.App.Application.Context).GetString(EPreferenceKey.Username));
                ResolveDependencies();
            }
        }

        private void ResolveDependencies()
        {
            _syncService = IoC.Container.Resolve<ISyncService>();
            _measurementService = IoC.Container.Resolve<IMeasurementService>();
            _mindfulnessModuleService = IoC.Container.Resolve<IMindfulnessModuleService>();
            _articlesService = IoC.Container.Resolve<IArticlesService>();
            _userService = IoC.Container.Resolve<IUserService>();
            _favouritesService = IoC.Container.Resolve<IFavouritesService>();
            _featuresService = IoC.Container.Resolve<IFeaturesService>();
            _linkAccountService = IoC.Container.Resolve<ILinkAccountService>();
            _quoteService = IoC.Container.Resolve<IQuoteService>();
            _questionnaireService = IoC.Container.Resolve<IQuestionnaireService>();
            _appointmentService = IoC.Container.Resolve<IAppointmentsService>();
            _qolNotificationManager = IoC.Container.Resolve<IQolNotificationManager>();
            _hlqNotificationManager = IoC.Container.Resolve<IHlqNotificationManager>();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replacing Intent makes OnResume read the extras of the newest intent, such as
            // OpenNewDataEntry; without this a SingleTop relaunch would keep the extras of the
            // intent that created the activity.
            Intent = intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.activity_dashboard);

            _cameFromSetup = Intent.GetBooleanExtra(EIntentExtra.CameFromSetup.ToString(), false);
            _cameFromLogin = Intent.GetBooleanExtra(EIntentExtra.CameFromLogin.ToString(), false);
            _user = _userService.GetCurrentUser();
            _memberLink = _linkAccountService.Get();

            // Reset any data downloading states in case of crash
            _mindfulnessModuleService.ResetAllDownloadingStates();

            // Pre load module fragment data
            _allMindfulnessModules = _mindfulnessModuleService.GetMindfulnessModules().ToList();
            // Until the first sync, the recommendation is just the first three modules in service
            // order; with fewer modules Take returns all of them, and with none an empty list.
            // UpdateMindfulnessData later replaces it with GetRecommended.
            _recommendedMindfulnessModules = _allMindfulnessModules.Take(3).ToList();

            // Pre load latest article data
            _recommendedArticles = _articlesService.GetRecommendedArticlesMeta().ToList();

            // Called only after the preloads, because SetUpViewPager passes these fields to the
            // adapter and would otherwise pass nulls.
            base.OnCreate(savedInstanceState);

            _rotateForwards = AnimationUtils.LoadAnimation(this, Resource.Animation.fab_rotate_forward);
            _rotateBackwards = AnimationUtils.LoadAnimation(this, Resource.Animation.fab_rotate_backward);

            // Runs once per creation, separately from the per-resume pull chain in OnResume.
            _syncService.BackgroundSync();

            if (_cameFromSetup)
            {
                // Profile completion and link setup run off the UI thread; a failing link step
                // shows the error banner.
                Task.Run(async () => 
                {
                    _userService.SetProfileSetupComplete();
                    try
                    {
                        await CompleteMemberLinkSetup();
                    }
                    catch (Exception)
                    {
                        ShowUnexpectedErrorBanner(DallaVik.Business.Constants.Constants.ErrorBannerTimeout);
                    }
                });
            }
        }

        protected override void SetupUI()
        {
            _toolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolBar);

            _viewPager = FindViewById<ViewPager>(Resource.Id.dashboard_view_pager);
            _viewPager.OffscreenPageLimit = 3; //so tabs dont reload when navigating back and forth
            SetUpViewPager(_viewPager);
            _tabLayout = FindViewById<TabLayout>(Resource.Id.dashboard_tab_layout);
            // Tabs are created by SetupWithViewPager, so the custom tab views can only be attached
            // after this call.
            _tabLayout.SetupWithViewPager(_viewPager, false);

            // Set Tab Views
            for (int i = 0; i < _tabLayout.TabCount; i++)
            {
                _tabLayout.GetTabAt(i).SetCustomView(_adapter.GetTabView(this, i));
            }

            _tabLayout.TabSelected += (sender, e) =>
            {
                _toolBar.TitleFormatted = _adapter.GetPageTitleFormatted(e.Tab.Position);

                // Positions 2 and 3 are fixed indexes into the adapter's page order; if the tab
                // order changes, these checks and the ones in OnResume must change with it.
                if (e.Tab.Position == 2 || e.Tab.Position == 3) // My Data and Framework Tabs
                    ShowDataBanner(Dictionary.Get("BannerDataDisclaimerText"), _userService);
            };

            SetupMyDataOverlay();

            // Remove all container padding
            FindViewById<LinearLayout>(Resource.Id.container).SetPadding(0, 0, 0, 0);
        }

        protected override void OnResume()
        {
            _hasPaused = false;

            // Update TitleFormatted in case changes were made
            _toolBar.TitleFormatted = _adapter.GetPageTitleFormatted(_tabLayout.SelectedTabPosition);

            // The banner is skipped while the overlay is open, because opening the overlay also
            // hides the banner.
            if (_tabLayout.SelectedTabPosition == 2 || _tabLayout.SelectedTabPosition == 3) // My Data and Framework Tabs
                if (!_isOverlayVisible)
                    ShowDataBanner(Dictionary.Get("BannerDataDisclaimerText"), _userService);

            // Close MyData overlay if intent extra present
            if (Intent.GetBooleanExtra(EIntentExtra.DashboardCloseOverlay.ToString(), false))
                CloseOverlay();

            // The culture is read once on the UI thread and the same code is used for all six
            // syncs.
            var languageCode = LanguageHelper.GetCurrentCulture();
            // The order of steps is articles, mindfulness, quote, user, appointments, then
            // questionnaires, and each step is awaited, so only one sync runs at a time. A pause
            // stops the chain before the next step starts. A sync that is already running still
            // finishes, but its UI update is skipped. If a sync throws, the later steps do not run.
            Task.Run(async () =>
            {
                await UpdateUIAndPullFromServer(() => UpdateArticleData(), () => _articlesService.SyncWithServerAsync(languageCode));

                if (_hasPaused)
                    return;

                await UpdateUIAndPullFromServer(() => UpdateMindfulnessData(), () => _mindfulnessModuleService.SyncWithServerAsync(languageCode));

                if (_hasPaused)
                  return;

                await UpdateUIAndPullFromServer(() => UpdateQuoteOfTheWeek(), () => _quoteService.PullFromServerAsync(languageCode));

                if (_hasPaused)
                    return;

                await UpdateUIAndPullFromServer(() => UpdateUserData(), () => _userService.SyncAsync(languageCode));

                if (_hasPaused)
                    return;

                await UpdateUIAndPullFromServer(() => UpdateAppointmentData(), () => _appointmentService.SyncWithServerAsync());

                if (_hasPaused)
                    return;

                await UpdateUIAndPullFromServer(() => UpdateQuestionnaireData(), () => _questionnaireService.SyncAsync());
            });

            base.OnResume();
        }

        private void SetUpViewPager(ViewPager viewPager)
        {
            // The adapter keeps the services and the preloaded snapshots; later changes reach it
            // only through the Update methods below.
            _adapter = new DashboardAdapter(
                this,
                SupportFragmentManager,
                Dictionary,
                _mindfulnessModuleService,
                _articlesService,
                _userService,
                _quoteService,
                _user,
                _memberLink,
                _allMindfulnessModules,
                _recommendedMindfulnessModules,
                _recommendedArticles
            );

            viewPager.Adapter = _adapter;
        }


        private void UpdateQuestionnaireData()
        {
            // Both questionnaire reminders are scheduled before the My Data fragment is refreshed.
            _qolNotificationManager.ScheduleNotification(this);
            _hlqNotificationManager.ScheduleNotification(this);

            _adapter.UpdateMyDataFragment();
        }

        /// <summary>
        /// These Update methods call the adapter directly. When they are invoked through
        /// UpdateUIAndPullFromServer they already run on the UI thread.
        /// </summary>
        public void UpdateQuoteOfTheWeek()
        {
            _adapter.UpdateQuoteOfTheWeek();
        }

        public void UpdateMindfulnessData()
        {
            // Both lists are re-read from local storage after the sync, so they replace the
            // Take(3) selection made in OnCreate.
            _allMindfulnessModules = _mindfulnessModuleService.GetMindfulnessModules().ToList();
            _recommendedMindfulnessModules = _mindfulnessModuleService.GetRecommended().ToList();
            _adapter.UpdateMindfulnessData(_allMindfulnessModules, _recommendedMindfulnessModules);
        }

        public void UpdateArticleData()
        {
            _recommendedArticles = _articlesService.GetRecommendedArticlesMeta().ToList();
            _adapter.UpdatedArticleData(_recommendedArticles);
        }

        public void UpdateMaleVoiceOnHome(bool isMale)
        {
            _adapter.UpdateMaleVoiceOnHome(isMale);
        }

        public void UpdateUserData()
        {
            // The user is read on the calling thread, and the adapter update is posted to the UI
            // thread here, so callers need not marshal it themselves.
            _user = _userService.GetCurrentUser();
            RunOnUiThread(() => { _adapter.UpdateUser(_user); });
        }

        public void UpdateAppointmentData() 
        {
            _adapter.UpdateAppointment();
        }

        /// <summary>
        /// The adapter is updated on the calling thread, which is a continuation of
        /// PullMemberLinkFromServer. Only the FAB visibility change is posted to the UI thread.
        /// </summary>
        public void UpdateMemberLink()
        {
            _memberLink = _linkAccountService.Get();
            _adapter.UpdateMemberLink(_memberLink);

            RunOnUiThread(() =>
            {
                //remove fab active/blank space
                if (_memberLink == null || (_memberLink != null && _memberLink.IsDataEntryEnabled))
                    _fab.Visibility = ViewStates.Visible;
                else
                    _fab.Visibility = ViewStates.Gone;
            });
        }

        public async Task PullMemberLinkFromServer()
        {
            await _linkAccountService.PullFromServerAsync();
            UpdateMemberLink();
        }

        /// <summary>
        /// The sync runs first and the pause check comes after it, so a pause during a long sync
        /// still prevents the refresh. The UI action is posted and not awaited. If syncAction
        /// throws, the exception reaches the caller and the UI action does not run.
        /// </summary>
        public async Task UpdateUIAndPullFromServer(Action uIAction, Func<Task> syncAction)
        {
            await syncAction();

            if (!_hasPaused)
                RunOnUiThread(uIAction);
        }

        private async Task CompleteMemberLinkSetup()
        {
            // A pending link request is kept in preferences as CreateLinkRequest JSON; a null or
            // empty value means nothing is pending.
            var memberLinkSetupJson = SharedPreferencesHelper.GetString(EPreferenceKey.CreateMemberLinkRequest);

            // If in the middle of Member Link setup, process link creation on the API
            if (!string.IsNullOrEmpty(memberLinkSetupJson))
            {
                var linkSetupRequest = JsonConvert.DeserializeObject<CreateLinkRequest>(memberLinkSetupJson);
                var isLinkCreationSuccessful = await _linkAccountService.CreateLink(LanguageHelper.GetCurrentCulture(), linkSetupRequest);

                // On failure an error banner is shown, but the stored request is still cleared
                // below, so creation is not retried later.
                if (!isLinkCreationSuccessful)
                    ShowBannerError(Dictionary.Get("MyProfileMemberLinkCreationErrorText"), DallaVik.Business.Constants.Constants.ErrorBannerTimeout);

                SharedPreferencesHelper.SetString(EPreferenceKey.CreateMemberLinkRequest, string.Empty);
            }

            // The approve and reject flags are handled independently. Each flag is cleared only
            // after its server call completes, so a throwing call leaves it set. Both calls use
            // the LinkId of the locally stored link, so a link must exist locally when either flag
            // is set.
            var isApproveMemberLinkSetup = SharedPreferencesHelper.GetBool(EPreferenceKey.AcceptMemberLink);
            if (isApproveMemberLinkSetup)
            {
                var link = _linkAccountService.Get();
                await _linkAccountService.ApproveLink(LanguageHelper.GetCurrentCulture(), link.LinkId);

                SharedPreferencesHelper.SetBool(EPreferenceKey.AcceptMemberLink, false);
            }

            var isRejectMemberLinkSetup = SharedPreferencesHelper.GetBool(EPreferenceKey.RejectMemberLink);
            if (isRejectMemberLinkSetup)
            {
                var link = _linkAccountService.Get();
                await _linkAccountService.DeclineLink(LanguageHelper.GetCurrentCulture(), link.LinkId);

                SharedPreferencesHelper.SetBool(EPreferenceKey.RejectMemberLink, false);
            }
        }

        protected override void OnPause()
        {
            // Set before base.OnPause so the background chain stops at its next check.
            _hasPaused = true;
            base.OnPause();
        }

        public override void OnBackPressed()
        {
            // Back first closes an open overlay and goes no further.
            if (_isOverlayVisible)
            {
                CloseOverlay();
                return;
            }

            // After setup, leaving needs confirmation: the first callback does nothing and the
            // second runs the default back behaviour.
            if (_cameFromSetup)
            {
                AlertDialog(
                    Dictionary.Get("AppAndroidBackButtonWarningTitle"),
                    Dictionary.Get("AppAndroidBackButtonWarningText"),
                    Dictionary.Get("ExternalModalLinkCancelButtonText"),
                    Dictionary.Get("AppAndroidBackButtonWarningTitle"),
                    () => { },
                    () => base.OnBackPressed());
            }
            else
            {
                base.OnBackPressed();
            }
        }

        #region Menu

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.dashboard_settings:
                    StartActivity(typeof(SettingsActivity));
                    break;
            }

            // False is returned even after starting settings, so normal menu handling carries on.
            return false;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.dashbord_menu, menu);

            IMenuItem settingsMenuItem = menu.FindItem(Resource.Id.dashboard_settings);
            // The icon is wrapped so it can be tinted white and then set back on the menu item.
            Drawable icon = DrawableCompat.Wrap(settingsMenuItem.Icon);
            DrawableCompat.SetTint(icon, ContextCompat.GetColor(this, Resource.Color.white));
            settingsMenuItem.SetIcon(icon);

            return true;
        }

        #endregion

        #region MyData Overlay

        private void SetupMyDataOverlay()
        {
            FindViewById<TextView>(Resource.Id.dashboard_overlay_text_view).Text = Dictionary.Get("MyDataAddData");
            _overlay = FindViewById<RelativeLayout>(Resource.Id.dashboard_overlay);
            _fab = FindViewById<FloatingActionButton>(Resource.Id.my_data_add_data_fab);
            // The FAB toggles the overlay: opening it also hides the banner, and a second tap
            // closes it.
            _fab.Click += (sender, e) =>
            {
                if (!_isOverlayVisible)
                {
                    OpenOverlay();
                    HideBanner();
                }
                else
                    CloseOverlay();
            };

            // One row is added per measurement group, in service order, and the QoL and HLQ rows
            // are appended after them. Each circle is tinted with the group colour and its text
            // uses that colour darkened by 0.6 through ColorHelper. ParseColor throws on a colour
            // string it cannot parse.
            var measurementGroups = _measurementService.GetAllMeasurementGroups();
            var overlayItemsContainer = FindViewById<LinearLayout>(Resource.Id.dashboard_overlay_button_container);
            foreach (var group in measurementGroups)
            {
                var overlayView = LayoutInflater.Inflate(Resource.Layout.dashboard_overlay_item, overlayItemsContainer, false);
                overlayView.FindViewById<TextView>(Resource.Id.overlay_cell_title).Text = group.DisplayName;
                var abbreviationTextView = overlayView.FindViewById<TextView>(Resource.Id.overlay_cell_circle);
                abbreviationTextView.Text = group.Abbreviation;
                var color = Android.Graphics.Color.ParseColor(group.Colour);
                DrawableCompat.SetTint(abbreviationTextView.Background, (int)color);
                var darkenedColor = ColorHelper.DarkenColor((int)color, 0.6f);
                abbreviationTextView.SetTextColor(darkenedColor);
                overlayItemsContainer.AddView(overlayView);

                //set click
                overlayView.Click += (sender, e) =>
                {
                    var intent = new Intent(this, typeof(MyDataAddActivity));
                    // Each handler captures its own foreach variable, so every row opens
                    // MyDataAddActivity with the Id of its own group.
                    intent.PutExtra(EIntentExtra.MeasurementGroupId.ToString(), group.Id);
                    StartActivity(intent);
                };
            }

            AddQolOption(overlayItemsContainer);
            AddHlqOption(overlayItemsContainer);
        }

        /// <summary>
        /// Built like a measurement group row, but the title, abbreviation and colour come from
        /// Dictionary and the click starts TakeQolActivity without extras.
        /// </summary>
        private void AddQolOption(ViewGroup container)
        {
            var overlayView = LayoutInflater.Inflate(Resource.Layout.dashboard_overlay_item, container, false);
            overlayView.FindViewById<TextView>(Resource.Id.overlay_cell_title).Text = Dictionary.Get("MyDataQoLChartTitle");
            var abbreviationTextView = overlayView.FindViewById<TextView>(Resource.Id.overlay_cell_circle);
            abbreviationTextView.Text = Dictionary.Get("MyDataQoLChartAbbreviation");
            var color = Android.Graphics.Color.ParseColor(Dictionary.Get("MyDataQoLChartColour"));
            DrawableCompat.SetTint(abbreviationTextView.Background, (int)color);
            var darkenedColor = ColorHelper.DarkenColor((int)color, 0.6f);
            abbreviationTextView.SetTextColor(darkenedColor);
            container.AddView(overlayView);

            //set click
            overlayView.Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(TakeQolActivity));
                StartActivity(intent);
            };
        }
        /// <summary>
        /// Same construction as AddQolOption, using the HLQ dictionary keys, and the click starts
        /// TakeHlqActivity.
        /// </summary>
        private void AddHlqOption(ViewGroup container)
        {
            var overlayView = LayoutInflater.Inflate(Resource.Layout.dashboard_overlay_item, container, false);
            overlayView.FindViewById<TextView>(Resource.Id.overlay_cell_title).Text = Dictionary.Get("MyDataHlqChartTitle");
            var abbreviationTextView = overlayView.FindViewById<TextView>(Resource.Id.overlay_cell_circle);
            abbreviationTextView.Text = Dictionary.Get("MyDataHlqChartAbbreviation");
            var color = Android.Graphics.Color.ParseColor(Dictionary.Get("MyDataHlqChartColour"));
            DrawableCompat.SetTint(abbreviationTextView.Background, (int)color);
            var darkenedColor = ColorHelper.DarkenColor((int)color, 0.6f);
            abbreviationTextView.SetTextColor(darkenedColor);
            container.AddView(overlayView);

            //set click
            overlayView.Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(TakeHlqActivity));
                StartActivity(intent);
            };
        }

        /// <summary>
        /// Runs on the calling thread, unlike OpenOverlay, so it must be called from the UI thread;
        /// it reverses the FAB rotation and swaps the two tint colours back.
        /// </summary>
        private void CloseOverlay()
        {
            _overlay.Visibility = ViewStates.Gone;
            _fab.StartAnimation(_rotateBackwards);
            _fab.BackgroundTintList = ContextCompat.GetColorStateList(this, Resource.Color.bright_gray);
            _fab.ImageTintList = ContextCompat.GetColorStateList(this, Resource.Color.charade);
            _isOverlayVisible = false;
        }

        /// <summary>
        /// The work is posted to the UI thread, so _isOverlayVisible turns true only when the
        /// posted action runs, not when this method returns.
        /// </summary>
        public void OpenOverlay()
        {
            RunOnUiThread(() =>
            {
                _overlay.Visibility = ViewStates.Visible;
                _fab.StartAnimation(_rotateForwards);
                _fab.BackgroundTintList = ContextCompat.GetColorStateList(this, Resource.Color.charade);
                _fab.ImageTintList = ContextCompat.GetColorStateList(this, Resource.Color.bright_gray);
                _isOverlayVisible = true;
            });
        }

        #endregion
    }
}
