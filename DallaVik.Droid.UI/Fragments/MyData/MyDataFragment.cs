/*
 * Shows a dashboard tab that lists the user's measurement groups, plus quality-of-life and health
 * questionnaire results when those have data. Three panels share the space: the groups list, a
 * no-data card that opens the activity's overlay, and a member link status panel with a refresh
 * button. RefreshUI chooses between them. With no member link, or a link with data entry enabled,
 * it rebuilds the list; otherwise it shows the link status panel. OnResume refreshes from local
 * data at once and again after a background sync. Data gathering can run off the UI thread, so
 * view changes are posted with RunOnUiThread.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Business.Models.MyData;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Adapters.MyData;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using DallaVik.Data.Enum;
using Android.OS;
using DallaVik.Business.Constants;
using Unity;

namespace DallaVik.Droid.UI.Fragments.MyData
{
    public class MyDataFragment : DashboardFragment
    {
        private readonly IMeasurementService _measurementService;
        private readonly IQuestionnaireService _questionnaireService;
        private readonly IUserService _userService;
        /// <summary>
        /// When this is null, or the link has data entry enabled, RefreshUI shows data; otherwise
        /// it shows the link status panel.
        /// </summary>
        private LinkAccountModel _memberLink;

        /// <summary>
        /// Replaced with a new list on each refresh. The adapter receives the list at creation and
        /// later updates through UpdateMeasurementGroupsData.
        /// </summary>
        private List<MyDataMeasurementGroupModel> _measurementGroupDataModels = new List<MyDataMeasurementGroupModel>();
        private MyDataMeasurementGroupsAdapter _adapter;

        private LinearLayout _yourClinicalDataContainer;
        private RecyclerView _recyclerView;
        private View _separator;
        private TextView _memberLinkDisclaimerMessage;
        private CardView _noDataCardView;

        private LinearLayout _memberLinkStatusContainer;
        private TextView _memberLinkStatusTitle;
        private TextView _memberLinkStatusMessage;
        private StateButton _refreshStateButton;
        private DashboardActivity _activity;
        /// <summary>
        /// Serialises rebuilding of _measurementGroupDataModels between the immediate refresh and
        /// the refresh that follows the sync.
        /// </summary>
        private readonly object _refreshLock = new object();
        
        public MyDataFragment(string name, IDictionaryItemService dictionary, IUserService userService, LinkAccountModel memberLink) : base(name, dictionary) 
        {
            // The measurement and questionnaire services come from the IoC container; the user
            // service and member link are passed in.
            _measurementService = IoC.Container.Resolve<IMeasurementService>();
            _questionnaireService = IoC.Container.Resolve<IQuestionnaireService>();

            _userService = userService;
            _memberLink = memberLink;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // RefreshUI and the click handlers use this cast activity, so OnCreate must run before
            // them.
            _activity = (DashboardActivity)Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_my_data, container, false);

            #region Your clinical data - Title

            TextView clinicalDataHeaderLabel = view.FindViewById<TextView>(Resource.Id.fragment_my_data_your_clinical_data_label);
            clinicalDataHeaderLabel.Text = Dictionary.Get("MyDataYourClinicalData");

            #endregion

            #region Your clinical data section - Only revealed if there are items to display

            _yourClinicalDataContainer = view.FindViewById<LinearLayout>(Resource.Id.fragment_my_data_your_clinical_data_container);
            _separator = view.FindViewById<View>(Resource.Id.fragment_my_data_seperator);

            // The separator gets its height from the dashboard item height and small bottom and
            // side margins from dimension resources.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                Height = (Int32)Resources.GetDimension(Resource.Dimension.dashboardlayoutitemheight),
                BottomMargin = (Int32)Resources.GetDimension(Resource.Dimension.defaultpaddingandmarginsmall),
                LeftMargin = (Int32)Resources.GetDimension(Resource.Dimension.defaultpaddingandmarginsmall),
                RightMargin = (Int32)Resources.GetDimension(Resource.Dimension.defaultpaddingandmarginsmall),
            };

            _separator.LayoutParameters = layoutParams;

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.fragment_my_data_recycler_view);

            #endregion

            #region No Data Section - Only visible if there are no items to display

            _noDataCardView = view.FindViewById<CardView>(Resource.Id.fragment_my_data_no_data_card_container);

            TextView addDataLabel = view.FindViewById<TextView>(Resource.Id.fragment_my_data_add_data_label);
            addDataLabel.Text = Dictionary.Get("MyDataAddDataTitle");

            _memberLinkDisclaimerMessage = view.FindViewById<TextView>(Resource.Id.fragment_my_data_no_data_message);
            _memberLinkDisclaimerMessage.Text = Dictionary.Get("AppMyDataChartNoData");

            _adapter = new MyDataMeasurementGroupsAdapter(Activity, Dictionary, _measurementGroupDataModels);

            var layoutManager = new LinearLayoutManager(Activity);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.SetAdapter(_adapter);
            _recyclerView.NestedScrollingEnabled = false;

            _noDataCardView.Click += (a,c) => {
                _activity.OpenOverlay();
            };

            #endregion

            #region Link Loading

            _memberLinkStatusContainer = view.FindViewById<LinearLayout>(Resource.Id.fragment_dashboard_loading_container);

            _memberLinkStatusTitle = view.FindViewById<TextView>(Resource.Id.fragment_dashboard_loading_title_label);
            _memberLinkStatusMessage = view.FindViewById<TextView>(Resource.Id.fragment_dashboard_loading_message_label);
            _memberLinkStatusMessage.Text = Dictionary.Get("CarerDataLockoutNoRequestInfo");
            _refreshStateButton = view.FindViewById<StateButton>(Resource.Id.fragment_dashboard_loading_state_button);
            _refreshStateButton.SetText(Dictionary.Get("AppMemberLinkRefreshButtonText"));
            _refreshStateButton.Button.Click += RefreshStateClickHandler;

            #endregion

            return view;
        }

        public override void OnResume() 
        {
            // The first refresh uses stored data, so the list appears without waiting for the
            // sync.
            RefreshUI();

            // The sync runs off the UI thread, and the second RefreshUI then reads the synced
            // data.
            Task.Run(async () => {
                await _measurementService.SyncAsync();

                RefreshUI();
            });

            base.OnResume();
        }

        public void RefreshUI() 
        {
            // Any busy state on the refresh button is cleared at the start of every refresh.
            _activity.RunOnUiThread(_refreshStateButton.StopBusy);

            // This will not allow links that have been disabled to view data. They will need to request a pin first.
            if (_memberLink == null || (_memberLink != null && _memberLink.IsDataEntryEnabled))
            {
                lock (_refreshLock)
                {
                    // The list holds the service's groups first, then QoL, then HLQ; each
                    // questionnaire group is added only if its first measurement has data points.
                    _measurementGroupDataModels = _measurementService.GetMyDataModels();
                    AddQolMeasurementGroup();
                    AddHlqMeasurementGroup();
                }

                _activity.RunOnUiThread(() =>
                {
                    _memberLinkStatusContainer.Visibility = ViewStates.Gone;

                    // With no groups, the no-data card is shown in place of the list.
                    if (_measurementGroupDataModels.Any())
                    {
                        _adapter.UpdateMeasurementGroupsData(_measurementGroupDataModels);

                        _noDataCardView.Visibility = ViewStates.Gone;
                        _recyclerView.Visibility = ViewStates.Visible;

                        _yourClinicalDataContainer.Visibility = ViewStates.Visible;
                        _separator.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _noDataCardView.Visibility = ViewStates.Visible;
                        _separator.Visibility = ViewStates.Visible;

                        _recyclerView.Visibility = ViewStates.Gone;
                    }
                });
            }
            else
            {
                Activity.RunOnUiThread(() =>
                {
                    _memberLinkStatusContainer.Visibility = ViewStates.Visible;
                    _separator.Visibility = ViewStates.Visible;

                    _noDataCardView.Visibility = ViewStates.Gone;
                    _recyclerView.Visibility = ViewStates.Gone;
                });
            }
        }

        /// <summary>
        /// Adds the QoL group only when its first measurement has at least one data point. A group
        /// with no measurements is skipped.
        /// </summary>
        private void AddQolMeasurementGroup()
        {
            MyDataMeasurementGroupModel myDataMeasurementGroupModel = _questionnaireService.GetQolAsMeasurementGroupData();

            MyDataModel measurement = myDataMeasurementGroupModel.Measurements.FirstOrDefault();

            if (measurement != null)
            {
                if (measurement.DataPoints.Any()) // Irrespective of what the date is, we want to show results for QoL & health questionnaire
                {
                    _measurementGroupDataModels.Add(myDataMeasurementGroupModel);
                }
            }
        }

        /// <summary>
        /// Uses the same rule as AddQolMeasurementGroup, and also skips the group when the service
        /// returns null.
        /// </summary>
        private void AddHlqMeasurementGroup()
        {
            MyDataMeasurementGroupModel myDataMeasurementGroupModel = _questionnaireService.GetHlqAsMeasurementGroupData();

            if (myDataMeasurementGroupModel != null)
            {
                MyDataModel measurement = myDataMeasurementGroupModel.Measurements.FirstOrDefault();

                if (measurement != null)
                {
                    if (measurement.DataPoints.Any()) // Irrespective of what the date is, we want to show results for QoL & health questionnaire
                    {
                        _measurementGroupDataModels.Add(myDataMeasurementGroupModel);
                    }
                }
            }
        }

        /// <summary>
        /// When offline, only the internet alert is shown. When online, the button goes busy, the
        /// link is pulled from the server, and then a pending banner or a success banner is shown
        /// based on _memberLink after the pull. The next RefreshUI clears the busy state.
        /// </summary>
        public void RefreshStateClickHandler(object sender, EventArgs e)
        {
            Task.Run(async () => {
                if (CrossConnectivity.Current.IsConnected)
                {
                    _activity.RunOnUiThread(_refreshStateButton.StartBusy);

                    await _activity.PullMemberLinkFromServer();

                    if (_memberLink != null && _memberLink.ApprovalStatus == EApprovalStatus.Pending)
                    {
                        _activity.ShowBannerInfo(Dictionary.Get("MemberLinkPendingText"), Constants.ErrorBannerTimeout);
                    }
                    else
                    {
                        _activity.ShowBannerSuccess(Dictionary.Get("MyProfileMemberLinkApprovalSuccessText"), Constants.ErrorBannerTimeout);
                    }
                }
                else
                {
                    _activity.ShowInternetConnectionAlert();
                }
            });
        }

        /// <summary>
        /// Swaps the link and refreshes on the caller's thread; RefreshUI posts its view changes to
        /// the UI thread.
        /// </summary>
        public void UpdateMemberLink(LinkAccountModel memberLink)
        {
            _memberLink = memberLink;
            RefreshUI();
        }
    }
}
