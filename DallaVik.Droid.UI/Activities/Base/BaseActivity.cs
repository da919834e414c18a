/*
 * Shared base for the app's screens. The constructor takes the text dictionary service from the
 * IoC container. OnCreate then calls the subclass's SetupUI before it looks up the optional banner
 * views and makes the preferences helper. Click handlers, the back button and the terms link all
 * read the IsBusy flag, so one running async action stops further input until it ends. The class
 * also gives alert dialogs, a coloured info, success and error banner that can hide itself after a
 * delay, header icon bindings and slide-animated screen changes.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Firebase.Analytics;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.DependencyResolution;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.App.Helpers.Interfaces;
using static DallaVik.Droid.UI.Listeners.DialogListeners;
using Android.Runtime;
using Unity;

namespace DallaVik.Droid.UI.Activities.Base
{
    public abstract class BaseActivity : AppCompatActivity
    {
        protected IDictionaryItemService Dictionary;
        protected ISharedPreferencesHelper SharedPreferencesHelper;

        /// <summary>
        /// These flags make sure the banner container and its button get their Click handlers only
        /// once per activity. ShowBanner and ShowDataBanner can run many times, and without the
        /// flags each call would add another handler.
        /// </summary>
        private bool _boundBannerClose = false, _boundBannerDontShowAgain = false;
        private TextView _bannerText;
        private LinearLayout _bannerContainer;
        private View _bannerUnderline;
        private ImageView _bannerIcon;
        private Button _bannerButton;
        private FirebaseAnalytics _firebaseAnalytics;

        /// <summary>
        /// Fetched on first access and cached, so later reads return the same instance.
        /// </summary>
        protected FirebaseAnalytics FirebaseAnalyticsInstance
        {
            get
            {
                if (_firebaseAnalytics == null)
                {
                    _firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
                }

                return _firebaseAnalytics;
            }
        }

        protected BaseActivity()
        {
            // Resolved in the constructor, before OnCreate, so Dictionary is ready when SetupUI
            // and the banner button text need it.
            Dictionary = IoC.Container.Resolve<IDictionaryItemService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // SetupUI runs before the banner lookups below, so anything it puts in place can be
            // found by them. When the layout has no banner, these fields stay null, and HideBanner
            // and ShowBanner check for that.
            SetupUI();

            // Created here, so subclasses that read preferences in later lifecycle methods, such
            // as OnResume, depend on OnCreate having run.
            SharedPreferencesHelper = new SharedPreferencesHelper(this);
            base.OnCreate(savedInstanceState);
            _bannerContainer = FindViewById<LinearLayout>(Resource.Id.LL_Banner_Info);
            _bannerText = FindViewById<TextView>(Resource.Id.TV_Banner_Text);
            _bannerUnderline = FindViewById<View>(Resource.Id.V_Banner_Underline);
            _bannerIcon = FindViewById<ImageView>(Resource.Id.I_Banner_Icon);
            _bannerButton = FindViewById<Button>(Resource.Id.B_Banner_Info);
            if (_bannerButton != null)
            {
                _bannerButton.Text = Dictionary.Get("BannerInfoDismissButtonText");
            }
        }

        protected abstract void SetupUI();

        public bool IsBusy { get; set; }

        /// <summary>
        /// Sets IsBusy while the awaited action runs. During that time this handler, the other
        /// overload, the back button and the terms link touch handler all ignore input. The
        /// returned handler is an async void lambda, so the event source does not wait for it.
        /// </summary>
        public EventHandler RunIfNotBusy(Func<object, EventArgs, Task> action)
        {
            return new EventHandler(async (sender, e) =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    await action(sender, e);
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// This overload only checks the flag and never sets it. Its action is blocked only while
        /// an action from the async overload is still running.
        /// </summary>
        public EventHandler RunIfNotBusy(Action action)
        {
            return new EventHandler((sender, e) =>
            {
                if (!IsBusy)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// The layout must contain the T_Header toolbar, because the lookup result is used without
        /// a null check.
        /// </summary>
        protected void SetupToolbar(string title)
        {
            var _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.T_Header);
            _toolbar.Title = title;

            SetSupportActionBar(_toolbar);
        }

        protected void EnableToolbarBackButton()
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        /// <summary>
        /// Home is the up arrow turned on by EnableToolbarBackButton and is routed to Back. The
        /// base call still runs, so the return value comes from the base implementation.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Back();
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Subclasses override this to change what up navigation does. The default only finishes
        /// the activity.
        /// </summary>
        protected virtual void Back()
        {
            Finish();
        }

        /// <summary>
        /// Nothing is shown once the activity is finishing or destroyed, because there is no live
        /// window left to attach the dialog to. The single neutral button runs dismissAction, if
        /// one was given.
        /// </summary>
        public void AlertDialog(string title, string message, string buttonText, Action dismissAction = null)
        {
            if (!IsFinishing && !IsDestroyed)
            {
                var alertDialog = new AlertDialog.Builder(this);
                if (!string.IsNullOrEmpty(title))
                {
                    alertDialog.SetTitle(title);
                }
                alertDialog.SetMessage(message);
                alertDialog.SetNeutralButton(buttonText, (senderAlert, args) => {
                    dismissAction?.Invoke();
                });
                alertDialog.Create().Show();
            }
        }

        public void AlertDialog(string title, string message, string dismissButtonText, string continueButtonText, Action dismissAction = null, Action onPositiveButtonClick = null)
        {
            if (!IsFinishing && !IsDestroyed)
            {
                var alertDialog = new AlertDialog.Builder(this);
                if (!string.IsNullOrEmpty(title))
                {
                    alertDialog.SetTitle(title);
                }
                alertDialog.SetMessage(message);
                // The answered flag makes dismissAction run at most once per dialog. A positive
                // click sets it before the dialog dismisses, so the dismiss listener does nothing.
                // Back or a tap outside fires both cancel and dismiss, and only the first of these
                // runs dismissAction.
                var answered = false;
                alertDialog.SetPositiveButton(continueButtonText, (senderAlert, args) => {
                    answered = true;
                    onPositiveButtonClick?.Invoke();
                });
                alertDialog.SetNegativeButton(dismissButtonText, (senderAlert, args) => {
                    answered = true;
                    dismissAction?.Invoke();
                });
                var dismissalListener = new OnDismissCancelListener(() => {
                    if (!answered)
                    {
                        answered = true;
                        dismissAction?.Invoke();
                    }
                });
                alertDialog.SetOnDismissListener(dismissalListener);
                alertDialog.SetOnCancelListener(dismissalListener);
                alertDialog.Create().Show();
            }
        }

        protected void ShortToast(string message)
        {
            Toast.MakeText(this, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Logs the exception and then posts the dialog to the UI thread, so it can be called from
        /// background tasks.
        /// </summary>
        public void ShowUnexpectedErrorAlert(Exception ex, Action okayAction = null)
        {
            if (!IsFinishing && !IsDestroyed)
            {
                Android.Util.Log.Error("NORRALIN", "Unexepcted Error : " + ex);

                RunOnUiThread(() =>
                {
                    AlertDialog(GetString(Resource.String.GlobalApplicationTitle), GetString(Resource.String.GlobalApplicationGeneralErrorText), GetString(Resource.String.GlobalOk), okayAction);
                });
            }
        }

        public void ShowUnexpectedErrorBanner()
        {
            if (!IsFinishing && !IsDestroyed)
            {
                ShowBannerError(GetString(Resource.String.GlobalApplicationGeneralErrorText));
            }
        }

        public void ShowUnexpectedErrorBanner(int timeout)
        {
            if (!IsFinishing && !IsDestroyed)
            {
                ShowBannerError(GetString(Resource.String.GlobalApplicationGeneralErrorText), timeout);
            }
        }

        public void ShowInternetConnectionAlert()
        {
            if (!IsFinishing && !IsDestroyed)
            {
                RunOnUiThread(() =>
                {
                    AlertDialog(GetString(Resource.String.GlobalApplicationTitle), Dictionary.Get("AppInternetConnectionError"), GetString(Resource.String.GlobalOk), null);
                });
            }
        }

        public void ShowInternetConnectionAlert(Action action)
        {
            if (!IsFinishing && !IsDestroyed)
            {
                RunOnUiThread(() =>
                {
                    AlertDialog(GetString(Resource.String.GlobalApplicationTitle), Dictionary.Get("AppInternetConnectionError"), GetString(Resource.String.GlobalOk), action);
                });
            }
        }

        public void ShowBannerError(string message)
        {
            ShowBanner(Resource.Color.C_Error_BG, Resource.Color.C_Error_TXT, Resource.Drawable.R_banner_icon_info, message);
        }

        /// <summary>
        /// The timeout is in milliseconds for Task.Delay, and the hide is posted back to the UI
        /// thread. HideBanner does not check which banner is showing, so a banner shown during the
        /// delay is hidden too when the timer fires.
        /// </summary>
        public void ShowBannerError(string message, int timeout)
        {
            ShowBannerError(message);

            Task.Run(async () =>
            {
                await Task.Delay(timeout);
                RunOnUiThread(HideBanner);
            });
        }

        public void ShowBannerSuccess(string message)
        {
            ShowBanner(Resource.Color.C_Success_BG, Resource.Color.C_Success_TXT, Resource.Drawable.R_banner_icon_tick, message);
        }

        public void ShowBannerSuccess(string message, int timeout)
        {
            ShowBannerSuccess(message);
            Task.Run(async () =>
            {
                await Task.Delay(timeout);
                RunOnUiThread(HideBanner);
            });
        }

        /// <summary>
        /// Does nothing once the user has hidden the disclaimer. ShowBanner hides the button, so it
        /// is made visible again here. When this is called on the UI thread, RunOnUiThread runs at
        /// once, which keeps that order.
        /// </summary>
        public void ShowDataBanner(string message, IUserService userService)
        {
            if (userService.GetIsDataDisclaimerHidden() == false)
            {
                ShowBannerInfo(message);
                _bannerButton.Visibility = ViewStates.Visible;
                if (_boundBannerDontShowAgain == false)
                {
                    _boundBannerDontShowAgain = true;
                    // This handler keeps the userService from the first call. Later calls reuse
                    // the handler and do not add another one.
                    _bannerButton.Click += (a, c) =>
                    {
                        HideBanner();
                        userService.SetIsDataDisclaimerHidden(true);
                    };
                }
            }
        }

        public void ShowBannerInfo(string message)
        {
            ShowBanner(Resource.Color.C_Info_BG, Resource.Color.C_Info_TXT, Resource.Drawable.R_banner_icon_exclamation, message);
        }

        public void ShowBannerInfo(string message, int timeout)
        {
            ShowBannerInfo(message);

            Task.Run(async () =>
            {
                await Task.Delay(timeout);
                RunOnUiThread(HideBanner);
            });
        }

        /// <summary>
        /// Making the container Gone hides the whole banner. The button is set back to Visible,
        /// ready for ShowDataBanner.
        /// </summary>
        public void HideBanner()
        {
            RunOnUiThread(() =>
            {
                if (_bannerButton != null)
                {
                    _bannerButton.Visibility = ViewStates.Visible;
                }

                if (_bannerContainer != null)
                {
                    _bannerContainer.Visibility = ViewStates.Gone;
                }
            });

        }

        /// <summary>
        /// Both colour arguments are resource ids, which ContextCompat turns into colours. The
        /// second colour is used for the text, the underline and the icon tint together.
        /// </summary>
        private void ShowBanner(int backgroundColorRes, int underlineColorRes, int iconRes, string message)
        {
            RunOnUiThread(() =>
            {
                if (_bannerContainer != null)
                {
                    _bannerButton.Visibility = ViewStates.Gone;
                    _bannerContainer.SetBackgroundColor(new Color(ContextCompat.GetColor(this, backgroundColorRes)));
                    _bannerContainer.Visibility = ViewStates.Visible;

                    if (_boundBannerClose == false)
                    {
                        _boundBannerClose = true;
                        // Tapping anywhere on the banner dismisses it.
                        _bannerContainer.Click += (a, c) =>
                        {
                            HideBanner();
                        };
                    }

                    var textColor = new Color(ContextCompat.GetColor(this, underlineColorRes));
                    _bannerText.SetTextColor(textColor);
                    _bannerText.Text = message;
                    _bannerUnderline.SetBackgroundColor(textColor);
                    _bannerIcon.SetImageResource(iconRes);
                    DrawableCompat.SetTint(_bannerIcon.Drawable, textColor);
                    _bannerContainer.Invalidate();
                }
            });
        }

        protected void BindNavBack(Action backAction)
        {
            SetUpNav(backAction, Resource.Id.I_Header_Back);
        }

        protected void BindNavView(Action backAction)
        {
            SetUpNav(backAction, Resource.Id.I_Header_View);
        }

        protected void BindNavClose(Action closeAction)
        {
            SetUpNav(closeAction, Resource.Id.I_Header_Close);
        }

        protected void BindNavEdit(Action editAction)
        {
            SetUpNav(editAction, Resource.Id.I_Header_Edit);
        }

        /// <summary>
        /// Shows the header icon and wires its click through the synchronous RunIfNotBusy overload.
        /// An id missing from the layout is ignored.
        /// </summary>
        void SetUpNav(Action action, int id)
        {
            var imageView = FindViewById<ImageView>(id);
            if (imageView != null)
            {
                imageView.Visibility = ViewStates.Visible;
                imageView.Click += RunIfNotBusy(action);
            }
        }

        public void CloseKeyboard(View v)
        {
            var inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
        }

        protected void SetUpTermsAndConditionsLinks()
        {
            // The dictionary text is unescaped and then used as a format string, with {0} to {3}
            // filled in as terms link, terms title, privacy link and privacy title. Each link
            // comes from the scheme format constant with a page node id put into it.
            var rows = Regex.Unescape(Dictionary.Get("AppTermsAndConditionsLink"));
            var termsAndConditionsLink = String.Format(Constants.DallaVikSchemeFormatted, Dictionary.Get("TermsAndConditionsPageNodeId"));
            var privacyPolicyLink = String.Format(Constants.DallaVikSchemeFormatted, Dictionary.Get("PrivacyPolicyPageNodeId"));

            var textWithLinks = string.Format(rows, termsAndConditionsLink, Dictionary.Get("TermsAndConditionsPageTitle"), privacyPolicyLink, Dictionary.Get("PrivacyPolicyPageTitle"));

            var myTextView = FindViewById<TextView>(Resource.Id.TV_Acceptance); // This is your TextView
            myTextView.Text = textWithLinks;
            myTextView.TextFormatted = HtmlStringHelpers.FromHtml(textWithLinks);

            // LinkMovementMethod makes the links in the HTML text tappable. Setting Handled to
            // IsBusy consumes touches only while an action is running, and when the flag is false
            // the default handling goes ahead.
            myTextView.MovementMethod = LinkMovementMethod.Instance;

            myTextView.Touch += (sender, e) => { e.Handled = IsBusy; };
        }

        public override void OnBackPressed()
        {
            // System back is ignored while an async action is running.
            if (!IsBusy)
            {
                base.OnBackPressed();
            }
        }

        public void StartActivityWithAnimation(Intent intent)
        {
            StartActivity(intent);
            // Slide in from the right for forward moves. The transition override has to follow
            // StartActivity, and Finish in the reverse case.
            OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }

        public void StartActivityWithAnimation(Type t)
        {
            StartActivity(t);
            OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }

        public void FinishActivityWithAnimation()
        {
            Finish();
            OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
        }
    }
}
