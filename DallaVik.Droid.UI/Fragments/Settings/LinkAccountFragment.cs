/*
 * Drives a choice screen where the user either links their account to another member or declines,
 * then hands control to the next step. OnCreate captures the hosting BaseActivity, which
 * OnCreateView needs to wire the continue button. The button stays disabled until a radio option
 * is checked. A click runs the matching injected async action, with the button shown busy, and
 * then the completion action. The view shows a progress area until ShowForm or ShowLinkIdError
 * replaces it, either from the constructor's model or from a caller that has finished its own
 * lookup.
 */
using System;
using System.Threading.Tasks;

using Android.OS;
using Android.Views;
using Android.Widget;

using Plugin.Connectivity;
using DallaVik.Business.Models.AccountLink;

using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class LinkAccountFragment : BaseFragment
    {
        /// <summary>
        /// Runs when the decline option is selected at click time.
        /// </summary>
        private readonly Func<Task> _dontLinkAction;
        /// <summary>
        /// Runs for any selection other than decline.
        /// </summary>
        private readonly Func<Task> _linkAction;
        private StateButton _btn;
        private RadioGroup _linkAccountRadioGroup;
        private LinearLayout _container;
        private RelativeLayout _progressBarContainer;

        private TextView _email;

        private TextView _error;
        private LinearLayout _errorContainer;
        private readonly LinkAccountModel _model;
        private BaseActivity _activity;
        /// <summary>
        /// Invoked after either link action has completed, from the worker thread started in
        /// ButtonClickHandler.
        /// </summary>
        private readonly Action _startNextActivityAction;

        public LinkAccountFragment(Func<Task> DontLinkAction, Func<Task> LinkAction, Action startNextActivityAction, LinkAccountModel model = null)
        {
            _startNextActivityAction = startNextActivityAction;
            _dontLinkAction = DontLinkAction;
            _linkAction = LinkAction;
            _model = model;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // OnCreateView uses _activity.RunIfNotBusy, so this cast must happen before the view
            // is built.
            _activity = (BaseActivity)Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            var view = inflater.Inflate(Resource.Layout.fragment_link_account, container, false);

            // The radio handler set up here touches _btn, which is assigned below. This is fine
            // because the handler runs only on a later user check.
            SetupLinkAccountRadioGroup(view);
            var DiscoverText = view.FindViewById<TextView>(Resource.Id.text_view_discover_forum);
            DiscoverText.Text = "If you’re looking after someone with NORRALIN, you can both contribute to - and monitor - the same pool of data.";
            _container = view.FindViewById<LinearLayout>(Resource.Id.settings_linkaccount_container);
            _progressBarContainer = view.FindViewById<RelativeLayout>(Resource.Id.settings_linkaccount_progress);
            _email = view.FindViewById<TextView>(Resource.Id.settings_linkaccount_email);
            _error = view.FindViewById<TextView>(Resource.Id.settings_linkaccount_error);
            _error.Text = Dictionary.Get("LinkAccountInvalidText");
            _errorContainer = view.FindViewById<LinearLayout>(Resource.Id.errorcontainer);

            _btn = view.FindViewById<StateButton>(Resource.Id.settings_linkaccount_btn);
            _btn.SetText(Dictionary.Get("ProfileSetupContinueButtonText"));
            // Starts disabled. The radio group's CheckedChange enables it, so a click always
            // follows a choice.
            _btn.Button.Enabled = false;
            _btn.Button.Click += _activity.RunIfNotBusy(ButtonClickHandler);

            // With a model supplied up front, the form is shown at once. Otherwise it stays on the
            // progress view until ShowForm is called.
            if (_model != null)
            {
                ShowForm(_model.OtherPartyMemberEmail);
            }

            return view;
        }

        private Task ButtonClickHandler(Object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Read on the UI thread before Task.Run, so the background work acts on the
                // selection made at click time.
                int selectedId = _linkAccountRadioGroup.CheckedRadioButtonId;
                return Task.Run(async () =>
                {

                    if (selectedId == Resource.Id.settings_linkaccount_radio_decline)
                    {
                        // Busy state changes are posted to the UI thread because this code runs on
                        // a worker thread.
                        _activity.RunOnUiThread(_btn.StartBusy);
                        // If the action throws, StopBusy and _startNextActivityAction below are
                        // skipped.
                        await _dontLinkAction.Invoke();
                        _activity.RunOnUiThread(_btn.StopBusy);
                    }
                    else
                    {
                        _activity.RunOnUiThread(_btn.StartBusy);
                        await _linkAction.Invoke();
                        _activity.RunOnUiThread(_btn.StopBusy);
                    }
                    // Reached after either branch, so declining and linking both move on to the
                    // next activity.
                    _startNextActivityAction.Invoke();
                });
            }
            else
            {
                _activity.ShowInternetConnectionAlert();
                // Offline clicks return an already completed task, so nothing further runs.
                return Task.FromResult(0);
            }
        }

        private void SetupLinkAccountRadioGroup(View view)
        {
            _linkAccountRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.settings_linkaccount_answer_radiogroup);
            RadioButton radioButtonDecline = view.FindViewById<RadioButton>(Resource.Id.settings_linkaccount_radio_decline);
            RadioButton radioButtonAccept = view.FindViewById<RadioButton>(Resource.Id.settings_linkaccount_radio_accept);

            radioButtonDecline.Text = Dictionary.Get("DontLinkAccountText");
            radioButtonAccept.Text = Dictionary.Get("LinkAccountText");

            // Any check change, including a switch between options, simply enables the button. No
            // option is ever cleared here.
            _linkAccountRadioGroup.CheckedChange += (sender, e) =>
            {
                _btn.Button.Enabled = true;
            };
        }

        /// <summary>
        /// Reveals the form and hides the progress area. Callers pass the other party's email to
        /// display.
        /// </summary>
        public void ShowForm(string email)
        {
            _container.Visibility = ViewStates.Visible;
            _btn.Visibility = ViewStates.Visible;
            _progressBarContainer.Visibility = ViewStates.Gone;
            _email.Text = email;
        }

        /// <summary>
        /// Shows the error block and stops the progress display. It does not change the form's
        /// visibility.
        /// </summary>
        public void ShowLinkIdError()
        {
            _errorContainer.Visibility = ViewStates.Visible;
            _progressBarContainer.Visibility = ViewStates.Gone;
        }
    }
}
