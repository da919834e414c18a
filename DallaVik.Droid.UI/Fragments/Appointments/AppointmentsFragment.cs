/*
 * Shows the user's upcoming appointments as a list split into month headings, or a member-link
 * status panel with a refresh button when a linked account blocks data entry. RefreshUI picks
 * which of the two is visible and rebuilds the list. It runs when the view is created, after a
 * swipe-delete is confirmed, and whenever UpdateMemberLink swaps in a new link. Every view change
 * is posted to the UI thread, so RefreshUI can be called from background tasks. The guide button
 * checks connectivity and storage permission before downloading a PDF, then offers to open it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Business.Models.Appointments;
using DallaVik.Business.Services;
using DallaVik.Data.Enum;
using DallaVik.Droid.Business.Enums;
using DallaVik.Droid.UI.Activities.Appointments;
using DallaVik.Droid.UI.Activities.Dashboard;
using DallaVik.Droid.UI.Adapters.Appointments;
using DallaVik.Droid.UI.Adapters.ChartSettings;
using DallaVik.Droid.UI.CustomViews;
using Plugin.Connectivity;
using DallaVik.Business.Constants;
using Unity;

namespace DallaVik.Droid.UI.Fragments.Appointments {
    public class AppointmentsFragment : DashboardFragment {
        private readonly IAppointmentsService _appointmentsService;
        private LinkAccountModel _memberLink;
        private AppointmentAdapter _adapter;
        /// <summary>
        /// The rows the adapter renders, with month header rows mixed in. RefreshUI replaces this
        /// with a new list on each refresh rather than editing it in place.
        /// </summary>
        private List<AppointmentModel> _appointments = new List<AppointmentModel>();
        private SwipeToDeleteCallback _swipeHandler;
        private CardView _emptyStateContainer;
        private TextView _emptyStateCopy;
        private StateButton _appointmentGuideButton;
        private LinearLayout _addAppointmentButton;
        private RecyclerView _recyclerView;
        private LinearLayout _memberLinkStatusContainer;
        private TextView _memberLinkStatusTitle;
        private TextView _memberLinkStatusMessage;
        private StateButton _refreshStateButton;
        /// <summary>
        /// Set in OnCreate by casting the host activity, so the host must be a DashboardActivity or
        /// OnCreate throws an invalid cast.
        /// </summary>
        private DashboardActivity _activity;
        private const string PDF_MIME_TYPE = "application/pdf";
            
        public AppointmentsFragment(string name, IDictionaryItemService dictionary, LinkAccountModel memberLink) : base(name, dictionary) {
            _appointmentsService = IoC.Container.Resolve<IAppointmentsService>();
            _memberLink = memberLink;
        }

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            _activity = (DashboardActivity)Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View view = inflater.Inflate(Resource.Layout.appointments_layout, container, false);

            _emptyStateContainer = view.FindViewById<CardView>(Resource.Id.empty_appt_state_container);
            TextView emptyStateATitle = view.FindViewById<TextView>(Resource.Id.empty_appt_state_title);
            emptyStateATitle.Visibility = ViewStates.Gone;
            _emptyStateCopy = view.FindViewById<TextView>(Resource.Id.empty_appt_state_subtitle);
            _emptyStateCopy.Text = Dictionary.Get("NoAppointmentsSubTitle");

            TextView title = view.FindViewById<TextView>(Resource.Id.fragment_appointments_title);
            title.Text = Dictionary.Get("PlannerTitle");

            TextView addAppointmentButtonText = view.FindViewById<TextView>(Resource.Id.add_appt_button_text);
            addAppointmentButtonText.Text = Dictionary.Get("PlannerAddAppointmentButtonText");

            _addAppointmentButton = view.FindViewById<LinearLayout>(Resource.Id.add_appt_button);
            _addAppointmentButton.Click += (sender, e) => Activity.StartActivity(typeof(AddAppointmentActivity));

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.appointments_fragment_recyclerView);
            _adapter = new AppointmentAdapter(Activity, Dictionary, _appointmentsService, _appointments);

            var layoutManager = new LinearLayoutManager(Activity);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.SetAdapter(_adapter);
            _recyclerView.NestedScrollingEnabled = false;

            // A swipe calls ShowDeleteDialog with the row's position and id instead of deleting at
            // once, so the delete waits for the user to confirm.
            _swipeHandler = new SwipeToDeleteCallback(Activity, ShowDeleteDialog, _adapter);
            var itemTouchHelper = new ItemTouchHelper(_swipeHandler);
            itemTouchHelper.AttachToRecyclerView(_recyclerView);

            _appointmentGuideButton = view.FindViewById<StateButton>(Resource.Id.appointment_guide_button);
            _appointmentGuideButton.SetText(Dictionary.Get("PlannerCreateGuideText"));
            _appointmentGuideButton.Button.Click += AppointmentGuideButtonClick;
            _appointmentGuideButton.SetLightStyle();

            _memberLinkStatusContainer = view.FindViewById<LinearLayout>(Resource.Id.membership_consent_info_container);
            _memberLinkStatusTitle = view.FindViewById<TextView>(Resource.Id.memberlink_consent_info_title);
            _memberLinkStatusMessage = view.FindViewById<TextView>(Resource.Id.memberlink_consent_info_message);
            _memberLinkStatusMessage.Text = Dictionary.Get("CarerDataLockoutNoRequestInfo");            
            _refreshStateButton = view.FindViewById<StateButton>(Resource.Id.profile_refresh_state_button);
            _refreshStateButton.SetText(Dictionary.Get("AppMemberLinkRefreshButtonText"));
            _refreshStateButton.Button.Click += RefreshStateClickHandler;

            RefreshUI();

            return view;
        }

        public void RefreshUI() {
            // Clears the refresh button's busy state on every call. RefreshStateClickHandler
            // starts that state and leaves stopping it to this method.
            _activity.RunOnUiThread(() => _refreshStateButton.StopBusy());

            // The list shows when there is no member link or when the link allows data entry. Any
            // other link hides the list, the add and guide buttons and the empty state, and shows
            // only the status panel.
            if(_memberLink == null || (_memberLink != null && _memberLink.IsDataEntryEnabled)) {
                _activity.RunOnUiThread(() => {
                    _memberLinkStatusContainer.Visibility = ViewStates.Gone;
                    _recyclerView.Visibility = ViewStates.Visible;
                    _addAppointmentButton.Visibility = ViewStates.Visible;
                    _appointmentGuideButton.Visibility = ViewStates.Visible;

                    // Fetches afresh and inserts headings before the adapter sees the list. The
                    // empty-state card then follows whether any rows exist.
                    _appointments = _appointmentsService.GetFutureAppointmentsOrdered().ToList();
                    AddHeadingsToList();
                    _adapter.Refresh(_appointments);

                    if(_appointments.Any()) {
                        _emptyStateContainer.Visibility = ViewStates.Gone;
                    }else {
                        _emptyStateContainer.Visibility = ViewStates.Visible;
                    }
                });
            }else {
                _activity.RunOnUiThread(() => {                
                    _memberLinkStatusContainer.Visibility = ViewStates.Visible;
                    _recyclerView.Visibility = ViewStates.Gone;
                    _emptyStateContainer.Visibility = ViewStates.Gone;
                    _addAppointmentButton.Visibility = ViewStates.Gone;
                    _appointmentGuideButton.Visibility = ViewStates.Gone;
                });
            }
        }

        public void RefreshStateClickHandler(object sender, EventArgs e) {
            // Runs on a background task so the server pull doesn't block the UI thread.
            Task.Run(async() => {
                if(CrossConnectivity.Current.IsConnected) {
                    _activity.RunOnUiThread(() => _refreshStateButton.StartBusy());
                    await _activity.PullMemberLinkFromServer();

                    // Reads the fragment's link as it stands after the pull. A pending approval
                    // gives an info banner; anything else, including no link, gives the success
                    // banner.
                    if(_memberLink != null && _memberLink.ApprovalStatus == EApprovalStatus.Pending) {
                        _activity.ShowBannerInfo(Dictionary.Get("MemberLinkPendingText"), Constants.ErrorBannerTimeout);
                    }
                    else {
                        _activity.ShowBannerSuccess(Dictionary.Get("MyProfileMemberLinkApprovalSuccessText"), Constants.ErrorBannerTimeout);
                    }
                }else {
                    _activity.ShowInternetConnectionAlert();
                }
            });
        }

        /// <summary>
        /// Puts a header before the first appointment and before each one whose month or year
        /// differs from the last header's. This groups contiguous runs only, so it relies on date
        /// order. With March, March, April, a header goes to index 0, giving [H-Mar, Mar, Mar,
        /// Apr]. At i=3 April differs, so a header is inserted at 3 and i moves to 4, then to 5,
        /// which ends the loop.
        /// </summary>
        private void AddHeadingsToList() {
            if(_appointments.Any()) {
                DateTime lastDate = _appointments.First().AppointmentDate;
                var dateNode = new AppointmentModel { AppointmentDate = lastDate, ViewType = EDataListViewType.Header };
                _appointments.Insert(0, dateNode);
                // Starts at 2 because index 0 is the new header and index 1 the appointment it
                // covers. The extra i++ after an insert skips the appointment pushed one place
                // down.
                for(int i = 2; i < _appointments.Count; i++) {
                    DateTime appointmentDate = _appointments.ElementAt(i).AppointmentDate;
                    if(lastDate.Month != appointmentDate.Month || lastDate.Year != appointmentDate.Year) {
                        dateNode = new AppointmentModel { AppointmentDate = appointmentDate, ViewType = EDataListViewType.Header };
                        lastDate = dateNode.AppointmentDate;
                        _appointments.Insert(i, dateNode);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// pos counts header rows, since headers live in the adapter's list. Cancel calls
        /// _adapter.Reset. Continue deletes, then RefreshUI refetches so headings and the empty
        /// state are rebuilt.
        /// </summary>
        private void ShowDeleteDialog(int pos, int id) {
            var title = Dictionary.Get("MeasurementDeleteDialogTitle");
            var message = Dictionary.Get("AppointmentDeleteDialogMessage");
            var continueText = Dictionary.Get("ExternalModalLinkContinueButtonText");
            var cancelText = Dictionary.Get("ExternalModalLinkCancelButtonText");
            _activity.AlertDialog(title, message, cancelText, continueText, _adapter.Reset, () => {
                _adapter.DeleteData(pos, id);
                RefreshUI();
            });
        }

        private void AppointmentGuideButtonClick(object sender, EventArgs e) {
            if(!CrossConnectivity.Current.IsConnected) {
                _activity.ShowInternetConnectionAlert(); 
            } else if(ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted) {
                DownloadPdf();
            } else {
                // Request code 0 is what OnRequestPermissionsResult matches to resume the
                // download.
                RequestPermissions(new[] { Android.Manifest.Permission.WriteExternalStorage }, 0);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) {
            // Only a single granted result for code 0 downloads. A denial or any other request
            // goes to the base handler and the button stays idle.
            if(requestCode == 0 && grantResults.Length == 1 && grantResults[0] == Permission.Granted) {
                DownloadPdf();
            } else {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        private void DownloadPdf() {
            _appointmentGuideButton.StartBusy();
            // The busy state started above is cleared in CompleteDownloadAction, which the service
            // calls with the saved file path.
            _appointmentsService.DownloadAppointmentGuide(CompleteDownloadAction);
            // Logged on its own task when the download starts, whether or not it later succeeds.
            Task.Run(() => LogPdfDownloadAnalyticEvent());
        }

        private void LogPdfDownloadAnalyticEvent() {
            var parameters = new Bundle();
            FirebaseAnalyticsInstance.LogEvent("download_appointment_pdf", parameters);
        }

        private void CompleteDownloadAction(string fullPath) {
            // Cleared on every callback; a null or empty path ends the flow with no dialog.
            Activity.RunOnUiThread(() => _appointmentGuideButton.StopBusy());

            if(!string.IsNullOrEmpty(fullPath)) {
                Activity.RunOnUiThread(() => {
                    _activity.AlertDialog(Dictionary.Get("AppFileDownloadedTitle"), Dictionary.Get("AppFileDownloadedMessage"), Dictionary.Get("AppFileDialogOkButton"), () => {
                        Intent intent = new Intent(Intent.ActionView);
                        // GetUriForFile needs this authority (package name plus ".fileprovider")
                        // to match a provider declared in the manifest. The read grant lets the
                        // chosen viewer open the content URI.
                        intent.SetDataAndType(FileProvider.GetUriForFile(Activity, Activity.PackageName + ".fileprovider", new Java.IO.File(fullPath)), PDF_MIME_TYPE);
                        intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                        Intent newIntent = Intent.CreateChooser(intent, Dictionary.Get("AppFileChooserTitle"));

                        // Any exception from starting the chooser is ignored, so nothing opens.
                        try {
                            StartActivity(newIntent);
                        } catch(Exception) {
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Replaces the link that RefreshUI's check reads and redraws at once.
        /// </summary>
        public void UpdateMemberLink(LinkAccountModel memberLink) {
            _memberLink = memberLink;
            RefreshUI();
        }
    }
}
