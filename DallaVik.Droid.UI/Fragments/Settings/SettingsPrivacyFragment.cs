/*
 * Runs the privacy settings screen: CSV data export, account deletion, the two consent checkboxes,
 * and links to the terms and conditions and privacy policy pages. The current user is cached in
 * _user and read again after each consent sync and before the delete dialog, so consent values
 * stay current. The export and delete buttons go through the activity's RunIfNotBusy. Export first
 * checks connectivity and storage permission; when permission is missing it requests it with code
 * 0 and finishes in OnRequestPermissionsResult. Deletion and export run on a background task, and
 * their UI updates are posted back with RunOnUiThread, while the buttons show a busy state.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Java.IO;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.DependencyResolution;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Content;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using Plugin.Connectivity;
using Unity;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class SettingsPrivacyFragment : BaseFragment
    {
        private readonly IAccountService _accountService;
        private readonly IDictionaryItemService _dictionary;
        private readonly IUserService _userService;
        private UserModel _user;
        /// <summary>
        /// MIME type given to the viewer intent for the exported file.
        /// </summary>
        private const string CSV_MIME_TYPE = "text/csv";

        private StateButton _deleteButton;
        private StateButton _exportButton;

        public SettingsPrivacyFragment() : this(
            IoC.Container.Resolve<IAccountService>(),
            IoC.Container.Resolve<IDictionaryItemService>(),
            IoC.Container.Resolve<IUserService>())
        {
        }

        public SettingsPrivacyFragment(
            IAccountService accountService, 
            IDictionaryItemService dictionary,
            IUserService userService)
        {
            _accountService = accountService;
            _dictionary = dictionary;
            _userService = userService;
            // The user is read here and again in OnCreateView, so a recreated view shows the
            // consent values current at that time.
            _user = _userService.GetCurrentUser();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _user = _userService.GetCurrentUser();

            var view = inflater.Inflate(Resource.Layout.main_settings_privacy_tab_layout, container, false);
            view.FindViewById<TextView>(Resource.Id.download_data_text).Text =
                _dictionary.Get("MyDetailsExportDataInstruction");

            _exportButton = view.FindViewById<StateButton>(Resource.Id.export_button);
            _exportButton.SetText(_dictionary.Get("MyDetailsExportDataButtonText"));
            // The handlers return Task so they can be wrapped by the activity's RunIfNotBusy.
            _exportButton.Button.Click += ((BaseActivity) Activity).RunIfNotBusy(ExportButtonClickHandler);

            view.FindViewById<TextView>(Resource.Id.delete_account_text).Text =
                _dictionary.Get("MyDetailsDeleteAccountInstruction");
            _deleteButton = view.FindViewById<StateButton>(Resource.Id.delete_button);
            // Styles the delete button as a warning, since it starts account deletion.
            _deleteButton.SetWarningStyle();
            _deleteButton.SetText(_dictionary.Get("MyDetailsDeleteAccountButtonText"));
            _deleteButton.Button.Click += ((BaseActivity) Activity).RunIfNotBusy(DeleteButtonClickHandler);

            SetupOptionalConsent(view);
            SetupMarketingConsent(view);

            view.FindViewById<TextView>(Resource.Id.terms_and_conditions_textview).Text =
                Dictionary.Get("TermsAndConditionsPageTitle");
            // Like the privacy notice link below, this opens a content page only when the activity
            // is not busy and the device is online; offline it shows the connection alert instead.
            view.FindViewById<LinearLayout>(Resource.Id.terms_and_conditions_linearlayout).Click +=
                (sender, args) =>
                {
                    if (!((BaseActivity) Activity).IsBusy)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            var termsAndConditionsIntent = new Intent(Activity, typeof(GridContentPageActivity));
                            // The content node to show is looked up in the dictionary and passed
                            // as the NodeId extra.
                            termsAndConditionsIntent.PutExtra(App.Enums.EIntentExtra.NodeId.ToString(), Dictionary.Get("TermsAndConditionsPageNodeId"));
                            StartActivity(termsAndConditionsIntent);
                        }
                        else
                        {
                            ((BaseActivity) Activity).ShowInternetConnectionAlert();
                        }
                    }
                };

            view.FindViewById<TextView>(Resource.Id.personal_details_data_textview).Text =
                Dictionary.Get("PrivacyPolicyPageTitle");
            view.FindViewById<LinearLayout>(Resource.Id.privacy_notice_linearlayout).Click += (sender, args) =>
            {
                if (!((BaseActivity) Activity).IsBusy)
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        var privacyPolicyIntent = new Intent(Activity, typeof(GridContentPageActivity));
                        privacyPolicyIntent.PutExtra(App.Enums.EIntentExtra.NodeId.ToString(), Dictionary.Get("PrivacyPolicyPageNodeId"));
                        StartActivity(privacyPolicyIntent);
                    }
                    else
                    {
                        ((BaseActivity) Activity).ShowInternetConnectionAlert();
                    }
                }
            };

            return view;
        }

        /// <summary>
        /// Shows and syncs the research (optional) consent. The initial Checked value is set before
        /// the CheckedChange handler is attached, so filling in the saved value does not trigger a
        /// sync.
        /// </summary>
        private void SetupOptionalConsent(View view)
        {
            var researchConsentCheckBox = view.FindViewById<CheckBox>(Resource.Id.ResearchConsentCheckBox);
            researchConsentCheckBox.Checked = _user.HasOptionalConsented;
            researchConsentCheckBox.Text = Dictionary.Get("ContentPageResearchDataText");
            researchConsentCheckBox.CheckedChange += (sender, e) =>
            {
                if (!((BaseActivity) Activity).IsBusy)
                {
                    // Sends the new value with the current culture, then shows a success banner.
                    _userService.SyncConsent(e.IsChecked, Droid.App.Helpers.LanguageHelper.GetCurrentCulture());
                    ((BaseActivity) Activity).ShowBannerSuccess(
                        Dictionary.Get("MyProfileDetailsUpdatedMsg"),
                        Constants.ErrorBannerTimeout);
                    // Reloads the user so later reads of _user, such as the delete dialog's
                    // message, see the new consent value.
                    _user = _userService.GetCurrentUser();
                }
            };
        }

        /// <summary>
        /// Works the same way as SetupOptionalConsent, but for email marketing consent and
        /// SyncMarketingConsent.
        /// </summary>
        private void SetupMarketingConsent(View view)
        {
            var emailMarketingCheckBox = view.FindViewById<CheckBox>(Resource.Id.MarketingConsentCheckBox);
            emailMarketingCheckBox.Checked = _user.EmailMarketingSubscribed;
            emailMarketingCheckBox.Text = Dictionary.Get("ConsentMarketingDescriptionText");
            emailMarketingCheckBox.CheckedChange += (sender, e) =>
            {
                if (!((BaseActivity) Activity).IsBusy)
                {
                    _userService.SyncMarketingConsent(e.IsChecked, Droid.App.Helpers.LanguageHelper.GetCurrentCulture());
                    ((BaseActivity) Activity).ShowBannerSuccess(
                        Dictionary.Get("MyProfileDetailsUpdatedMsg"),
                        Constants.ErrorBannerTimeout);
                    _user = _userService.GetCurrentUser();
                }
            };
        }

        /// <summary>
        /// Runs after the user confirms deletion. The button goes busy on the UI thread first, then
        /// DeleteAccount is awaited on a background task. On success the activity redirects to
        /// login with a confirmation message. On any exception the error banner is posted to the UI
        /// thread. The finally block posts StopBusy in every case.
        /// </summary>
        private void DeleteAccountConfirmAction()
        {
            _deleteButton.StartBusy();
            Task.Run(async () =>
            {
                try
                {
                    await _accountService.DeleteAccount();
                    ((BaseAuthenticatedActivity) Activity).RedirectToLogin(
                        Dictionary.Get("AccountDeletedConfirmationMessage"));
                }
                catch (Exception)
                {
                    // The banner is a view change, so it is posted to the UI thread instead of
                    // running on the background task.
                    Activity.RunOnUiThread(() =>
                    {
                        ((BaseActivity) Activity).ShowUnexpectedErrorBanner(
                            Constants.ErrorBannerTimeout);
                        _deleteButton.StopBusy();
                    });
                }
                finally
                {
                    Activity.RunOnUiThread(_deleteButton.StopBusy);
                }
            });
        }

        /// <summary>
        /// Reloads the user and picks the dialog text from the research consent: a consented user
        /// gets DeleteAccountResearchConsentedText, anyone else the not-consented text. Offline,
        /// only the connection alert appears. Online, Cancel does nothing and Continue calls
        /// DeleteAccountConfirmAction. Nothing here is awaited, so it returns a completed Task.
        /// </summary>
        private Task DeleteButtonClickHandler(object sender, EventArgs e)
        {
            _user = _userService.GetCurrentUser();

            var message = _user.HasOptionalConsented
                ? Dictionary.Get("DeleteAccountResearchConsentedText")
                : Dictionary.Get("DeleteAccountResearchNotConsentedText");

            if (CrossConnectivity.Current.IsConnected)
            {
                ((BaseActivity) Activity).AlertDialog(
                    Dictionary.Get("MyProfileDeleteAccountModalTitle"),
                    message,
                    Dictionary.Get("ExternalModalLinkCancelButtonText"),
                    Dictionary.Get("ExternalModalLinkContinueButtonText"),
                    () => { }, //Do nothing.
                    DeleteAccountConfirmAction);
            }
            else
            {
                ((BaseActivity) Activity).ShowInternetConnectionAlert();
            }
            return Task.CompletedTask;

        }

        /// <summary>
        /// Offline it shows the connection alert. Online with write permission already granted it
        /// exports at once. Without it, it requests the permission with code 0, and
        /// OnRequestPermissionsResult carries on from there. It returns a completed Task because
        /// the export runs on its own background task.
        /// </summary>
        private Task ExportButtonClickHandler(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.WriteExternalStorage) ==
                    Permission.Granted)
                {
                    ExportToCsv();
                }
                else
                {
                    RequestPermissions(new[] {Manifest.Permission.WriteExternalStorage}, 0);
                }
            }
            else
            {
                ((BaseActivity) Activity).ShowInternetConnectionAlert();
            }
            return Task.CompletedTask;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Code 0 matches the request made in ExportButtonClickHandler; any other code is
            // passed on to the base class.
            if (requestCode == 0)
            {
                // The export continues only if exactly one result came back and it is Granted. An
                // empty result, which can happen when the request is interrupted, counts as
                // denied.
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    //We have the required permission to save files to the ExternalStorage.
                    ExportToCsv();
                }
                else
                {
                    //We don't have the required permission to save files to the ExternalStorage.
                    ((BaseActivity) Activity).AlertDialog(
                        Dictionary.Get("AppFileAccessDeniesDialogTitle"),
                        Dictionary.Get("AppFileAccessDeniesDialogMessage"),
                        Dictionary.Get("AppFileDialogOkButton"));
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Marks the export button busy, then awaits the service's CSV export on a background task
        /// using the current culture. On failure it posts an error banner and StopBusy, then
        /// returns. On success it stops the busy state and, if a path came back, shows a dialog
        /// whose OK button offers a chooser to open the file.
        /// </summary>
        private void ExportToCsv()
        {
            _exportButton.StartBusy();
            Task.Run(async () =>
            {
                string fullPath;
                try
                {
                    fullPath = await _accountService.ExportToCsv(Droid.App.Helpers.LanguageHelper.GetCurrentCulture());
                }
                catch (Exception)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ((BaseActivity) Activity).ShowUnexpectedErrorBanner(
                            Constants.ErrorBannerTimeout);
                        _exportButton.StopBusy();
                    });
                    // Returning here also keeps fullPath from being read while unassigned.
                    return;
                }
                Activity.RunOnUiThread(_exportButton.StopBusy);

                // A null or empty path only ends the busy state, with no dialog.
                if (!string.IsNullOrEmpty(fullPath))
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ((BaseActivity) Activity).AlertDialog(
                            Dictionary.Get("AppFileDownloadedTitle"),
                            Dictionary.Get("AppFileDownloadedMessage"),
                            Dictionary.Get("AppFileDialogOkButton"),
                            () =>
                            {
                                var intent = new Intent(Intent.ActionView);
                                // The file is shared as a content URI from FileProvider. The
                                // authority, package name plus ".fileprovider", must match the
                                // provider the app registers for this file to be resolved.
                                intent.SetDataAndType(FileProvider.GetUriForFile(Activity, Activity.PackageName + ".fileprovider", new File(fullPath)), CSV_MIME_TYPE);
                                // GrantReadUriPermission lets the chosen app read the content URI,
                                // and NoHistory keeps that app's activity out of the back stack
                                // once it is left.
                                intent.SetFlags(ActivityFlags.NoHistory | ActivityFlags.GrantReadUriPermission);
                                var chooser = Intent.CreateChooser(intent,
                                    Dictionary.Get("AppFileChooserTitle"));
                                try
                                {
                                    StartActivity(chooser);
                                }
                                catch (Exception)
                                {
                                    //Some users might not have an app that can open this file.
                                }
                            });
                    });
                }
            });
        }
    }
}
