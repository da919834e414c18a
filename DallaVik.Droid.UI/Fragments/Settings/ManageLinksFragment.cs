using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AutoMapper;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Adapters.ChartSettings;
using DallaVik.Droid.UI.Adapters.ManageAccountLink;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Models.AccountLink;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Droid.UI.Models.InputModels;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class ManageLinksFragment : BaseFragment
    {
        private readonly ILinkAccountService _linkAccountService;
        private readonly IUserService _userService;
        private LinkAccountModel _currentLink;
        private LinkAccountForm _form;
        private readonly Action<Action> _addLinkSuccessAction;
        private readonly Func<CreateLinkRequest, Task<bool>>
            _addLinkFunc;
        private readonly UserModel _user;
        private StateButton _btn;
        private StateButton _btnDecline;
        private StateButton _btnApprove;
        private ManageAccountLinkAdapter _adapter;
        private TextView _tvLinkText;
        private RelativeLayout _addLinkContainer;
        private RelativeLayout _currentLinkContainer;
        private RecyclerView _recyclerView;
        private ItemTouchHelper _itemTouchHelper;
        private readonly bool _showTermsAndConditions;
        private readonly string _buttonText;
        private RelativeLayout _progressBarContainer;

        private BaseActivity _baseActivity;


        public ManageLinksFragment(ILinkAccountService linkAccountService,
            IUserService userService, Action<Action> addSuccessLinkAction,
            Func<CreateLinkRequest, Task<bool>> addLinkFunc,
            LinkAccountModel currentLink, string buttonText, bool showTermsAndConditions = false)
        {
            _linkAccountService = linkAccountService;
            _userService = userService;
            _user = _userService.GetCurrentUser();
            _addLinkSuccessAction = addSuccessLinkAction;
            _addLinkFunc = addLinkFunc;
            _currentLink = currentLink;
            _buttonText = buttonText;
            _showTermsAndConditions = showTermsAndConditions;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _baseActivity = (BaseActivity)Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.manage_links_fragment, container, false);

            _addLinkContainer = view.FindViewById<RelativeLayout>(Resource.Id.addLinkConatiner);
            _currentLinkContainer = view.FindViewById<RelativeLayout>(Resource.Id.currentLinkContainer);

            SetupLinkAccountFormUI(view);
            SetupCurrentLinkUI(view);

            if (_showTermsAndConditions)
            {
                SetupTermsAndConditionsLinks(view);
            }

            _progressBarContainer = view.FindViewById<RelativeLayout>(Resource.Id.containerLoading);

            _addLinkContainer.Visibility = ViewStates.Gone;
            _currentLinkContainer.Visibility = ViewStates.Gone;


            return view;
        }

        private void ShowLoadingView()
        {
            _addLinkContainer.Visibility = ViewStates.Gone;
            _currentLinkContainer.Visibility = ViewStates.Gone;
            _progressBarContainer.Visibility = ViewStates.Visible;
        }
        private void HideLoadingView()
        {
            _addLinkContainer.Visibility = ViewStates.Gone;
            _currentLinkContainer.Visibility = ViewStates.Gone;
            _progressBarContainer.Visibility = ViewStates.Visible;
        }

        private void SetupLinkAccountFormUI(View view)
        {
            _btn = view.FindViewById<StateButton>(Resource.Id.link_btn);
            _btn.SetText(_buttonText);
            _btn.Button.Enabled = false;

            _form = new LinkAccountForm(Dictionary,
                SetupNameField(view),
                SetupEmailField(view),
                _btn.Button,
                ((BaseActivity)Activity).HideBanner);


            view.FindViewById<TextView>(Resource.Id.profile_setup_step1_subtitle).TextFormatted =
                HtmlStringHelpers.FromHtml(Dictionary.Get("ProfileSetupStep1SubTitle"));



            _btn.Button.Click += _baseActivity.RunIfNotBusy(AddClickHandler);
        }

        private async Task AddClickHandler(object sender, EventArgs e)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                _baseActivity.CloseKeyboard((View)_form.EmailField.Input);

                if (_form.Validate(false))
                {
                    var request = Mapper.Map<CreateLinkRequest>(_form);

                    Activity.RunOnUiThread(_btn.StartBusy);
                    var success = await _addLinkFunc(request);
                    Activity.RunOnUiThread(_btn.StopBusy);

                    if (success)
                    {
                        _addLinkSuccessAction(ResetFormCallback);
                    }
                    else
                    {
                        _baseActivity.ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                    }
                }
            }
            else
            {
                _baseActivity.ShowInternetConnectionAlert();
            }
        }

        private void ResetFormCallback()
        {
            ((EditText)_form.EmailField.Input).Text = "";
            ((EditText)_form.NameField.Input).Text = "";

            _form.Validate(true);
        }

        private TextInputAndError SetupEmailField(View view)
        {
            var label = view.FindViewById<TextView>(Resource.Id.email_label);

            label.Text = Dictionary.Get("EmailInputLabelText");

            var input = view.FindViewById<EditText>(Resource.Id.email_value);

            input.Hint = Dictionary.Get("EmailPlaceholderText");

            var errorView = view.FindViewById<TextView>(Resource.Id.email_error);


            return new TextInputAndError(Activity)
            {
                ErrorMessage = errorView,
                Input = input
            };
        }

        private TextInputAndError SetupNameField(View view)
        {
            var nameLabel = view.FindViewById<TextView>(Resource.Id.name_label);

            nameLabel.Text = Dictionary.Get("LinkAccountMemberNameText");

            var nameInput = view.FindViewById<EditText>(Resource.Id.name_value);

            nameInput.Hint = $@"{Dictionary.Get("FirstNamePlaceholderText")} {Dictionary.Get("LastNamePlaceholderText")}";

            var nameError = view.FindViewById<TextView>(Resource.Id.name_error);

            return new TextInputAndError(Activity)
            {
                ErrorMessage = nameError,
                Input = nameInput
            };
        }


        private void SetupCurrentLinkUI(View view)
        {
            view.FindViewById<TextView>(Resource.Id.link_status_title).Text = Dictionary.Get("AppMemberLinkStatusSubtitle");
            _tvLinkText = view.FindViewById<TextView>(Resource.Id.link_status);

            SetLinkStatusText();

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);

            _adapter = new ManageAccountLinkAdapter(Dictionary, Activity);
            var layoutManager = new LinearLayoutManager(Activity);

            _recyclerView.SetLayoutManager(layoutManager);

            _recyclerView.SetAdapter(_adapter);

            var swipeHandler = new SwipeToDeleteCallback(Activity, DeleteLink, _adapter);

            _itemTouchHelper = new ItemTouchHelper(swipeHandler);

            _itemTouchHelper.AttachToRecyclerView(_recyclerView);

            _btnApprove = view.FindViewById<StateButton>(Resource.Id.btn_approve);
            _btnApprove.SetText(Dictionary.Get("AppMemberLinkApproveButtonText"));
            _btnApprove.SetSuccessStyle();
            _btnApprove.Button.Click += _baseActivity.RunIfNotBusy(ApproveClickHandler);


            _btnDecline = view.FindViewById<StateButton>(Resource.Id.btn_decline);
            _btnDecline.SetText(Dictionary.Get("AppMemberLinkDeclineButtonText"));
            _btnDecline.SetWarningStyle();
            _btnDecline.Button.Click += _baseActivity.RunIfNotBusy(DeclineClickHandler);

            UpdateMemberLink();
        }

        private async Task ApproveClickHandler(object sender, EventArgs e)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await Task.Run(async () =>
                {
                    _baseActivity.RunOnUiThread(_btnApprove.StartBusy);

                    var success = await _linkAccountService
                        .ApproveLink(LanguageHelper.GetCurrentCulture(), _currentLink.LinkId);

                    _baseActivity.RunOnUiThread(_btnApprove.StopBusy);
                    if (success)
                    {
                        LinkAccountModel model = _linkAccountService.Get();
                        Update(model);

                        _baseActivity.ShowBannerSuccess(Dictionary.Get("MemberLinkApprovedSuccessMsg")
                            , Constants.ErrorBannerTimeout);
                    }
                    else
                    {
                        _baseActivity.ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                    }
                });
            }
            else
            {
                _baseActivity.ShowInternetConnectionAlert();
            }
        }

        private async Task DeclineClickHandler(object sender, EventArgs e)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await Task.Run(async () =>
                {
                    _baseActivity.RunOnUiThread(_btnDecline.StartBusy);
                    var success = await _linkAccountService
                        .DeclineLink(LanguageHelper.GetCurrentCulture(), _currentLink.LinkId);

                    _baseActivity.RunOnUiThread(_btnDecline.StopBusy);
                    if (success)
                    {
                        LinkAccountModel model = _linkAccountService.Get();
                        Update(model);

                        _baseActivity.ShowBannerSuccess(Dictionary.Get("MemberLinkRejectSuccessMsg")
                            , Constants.ErrorBannerTimeout);
                    }
                    else
                    {
                        _baseActivity.ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                    }
                });
            }
            else
            {
                _baseActivity.ShowInternetConnectionAlert();
            }
        }

        public void DeleteLink(int pos, int id)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                _baseActivity.AlertDialog(
                    Dictionary.Get("MemberLinkDeleteModalTitle"),
                    Dictionary.Get("MemberLinkDeleteModalInstruction"),
                    Dictionary.Get("ExternalModalLinkCancelButtonText"),
                    Dictionary.Get("ExternalModalLinkContinueButtonText"),
                    _adapter.Reset, 
                    () =>
                    {
                        Task.Run(async () =>
  {
      _baseActivity.RunOnUiThread(ShowLoadingView);

      if (await _linkAccountService.DeleteLink(_currentLink.LinkId))
      {
          Update(null);
      }
      else
      {
          Update(_currentLink);
          _baseActivity.ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
      }
  });
                    }
                    );
            }
            else
            {
                _baseActivity.ShowInternetConnectionAlert(_adapter.Reset);
            }
        }

        public void Update(LinkAccountModel accountLink)
        {
            _currentLink = accountLink;

            if (!Activity.IsFinishing && !Activity.IsDestroyed)
            {
                _baseActivity.RunOnUiThread(() => { _progressBarContainer.Visibility = ViewStates.Gone; });

                UpdateMemberLink();
            }
        }

        private void UpdateMemberLink()
        {
            if (_currentLink is null
                || _currentLink.ApprovalStatus == Data.Enum.EApprovalStatus.Rejected
                || _currentLink.OtherPartyIsPseudoMember)
            {
                Activity.RunOnUiThread(() =>
                {
                    _addLinkContainer.Visibility = ViewStates.Visible;
                    _currentLinkContainer.Visibility = ViewStates.Gone;

                    if (!(_currentLink is null)
                 && _currentLink.ApprovalStatus != Data.Enum.EApprovalStatus.Rejected
                 && !_currentLink.OtherPartyMemberName.ToLowerInvariant().Contains("unregistered"))
                    {
                        ((EditText)_form.NameField.Input).Text = _currentLink.OtherPartyMemberName;

                        _form.SubmitButton.Enabled = false;
                    }
                });
            }
            else
            {
                Activity.RunOnUiThread(SetLinkStatusText);

                var viewModel = new List<AccountLinkViewModel>();

                viewModel.Add(Mapper.Map<AccountLinkViewModel>(_currentLink));

                Activity.RunOnUiThread(() =>
                {
                    _adapter.Update(viewModel);

                    _addLinkContainer.Visibility = ViewStates.Gone;
                    _currentLinkContainer.Visibility = ViewStates.Visible;

                    if (_currentLink.ApprovalStatus == Data.Enum.EApprovalStatus.Pending
                    && !_currentLink.IsMemberRequesting)
                    {
                        _btnDecline.Visibility = ViewStates.Visible;
                        _btnApprove.Visibility = ViewStates.Visible;
                        _itemTouchHelper.AttachToRecyclerView(null);
                    }
                    else 
                    {
                        _btnDecline.Visibility = ViewStates.Gone;
                        _btnApprove.Visibility = ViewStates.Gone;
                        _itemTouchHelper.AttachToRecyclerView(_recyclerView);
                    }
                }
                       );
            }
        }




        private void SetLinkStatusText()
        {
            switch (_currentLink?.ApprovalStatus)
            {
                case Data.Enum.EApprovalStatus.Pending:

                    if (_currentLink.MemberApprovingId == _user.Id)
                    {
                        _tvLinkText.Text = Dictionary.Get("MemberLinkPendingText");
                    }
                    else if (_currentLink.MemberRequestingId == _user.Id)
                    {
                        _tvLinkText.Text = Dictionary.Get("MemberLinkRequestPendingText");
                    }
                    _tvLinkText.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.vermillion)));
                    break;
                case Data.Enum.EApprovalStatus.Approved:
                    _tvLinkText.Text = Dictionary.Get("MemberLinkApprovedText");
                    _tvLinkText.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.green)));
                    break;
                default:
                    _tvLinkText.Text = string.Empty;
                    break;
            }
        }

        private void SetupTermsAndConditionsLinks(View view)
        {
            var htmlString = Dictionary.Get("AppTermsAndConditionsLink");

            var termsAndConditionsScheme = string.Format(Constants.DallaVikSchemeFormatted, Dictionary.Get("TermsAndConditionsPageNodeId"));
            var privacyPolicyScheme = string.Format(Constants.DallaVikSchemeFormatted, Dictionary.Get("PrivacyPolicyPageNodeId"));

            var termsAndConditionsString =
                string.Format(htmlString,
                    termsAndConditionsScheme,
                    Dictionary.Get("TermsAndConditionsPageTitle"),
                    privacyPolicyScheme,
                    Dictionary.Get("PrivacyPolicyPageTitle"));

            var termsAndConditionsTextView = view.FindViewById<TextView>(Resource.Id.terms_and_conditions);

            termsAndConditionsTextView.Text = termsAndConditionsString;

            termsAndConditionsTextView.TextFormatted = HtmlStringHelpers.FromHtml(termsAndConditionsString);

            termsAndConditionsTextView.MovementMethod = LinkMovementMethod.Instance;

            termsAndConditionsTextView.Touch += (sender, e) =>
            {
                e.Handled = _baseActivity.IsBusy;
            };
        }
    }
}
