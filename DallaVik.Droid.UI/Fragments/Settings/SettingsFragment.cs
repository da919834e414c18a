/*
 * Shows the main settings screen: the app version, the company and app titles, a logout button and
 * a list of settings options. OnCreateView fills the text from resources and the dictionary, wires
 * logout, and gives the list a RecyclerView adapter built from GetOptionModels. Each option pairs
 * a dictionary title key, an icon and the intent to start, and the interests entry appears only
 * when the features service enables it. On logout, notifications are cancelled, the API logout is
 * called and the activity is sent back to login, in that order. Services come from the IoC
 * container, either through the parameterless constructor or passed to the other constructor.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.Content;
using DallaVik.Droid.UI.Activities.Settings;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Models;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;
using Android.Support.V7.Widget;
using Unity;
using Object = Java.Lang.Object;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class SettingsFragment : BaseFragment
    {
        private readonly IFeaturesService _featuresService;
        private readonly IUserService _userService;


        /// <summary>
        /// Android recreates fragments through a parameterless constructor, so this one resolves
        /// the services from the IoC container and hands them to the other constructor.
        /// </summary>
        public SettingsFragment() : this(IoC.Container.Resolve<IFeaturesService>(), IoC.Container.Resolve<IUserService>())
        {
        }

        public SettingsFragment(IFeaturesService featuresService, IUserService userService)
        {
            _featuresService = featuresService;
            _userService = userService;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.main_settings_tab_layout, container, false);

            // Flags 0 asks for only the basic package info. Its VersionName and VersionCode fill
            // the two placeholders of app_version_number.
            var pInfo = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0);
            view.FindViewById<TextView>(Resource.Id.tv_version).Text =
                GetString(Resource.String.app_version_number, pInfo.VersionName, pInfo.VersionCode);

            view.FindViewById<TextView>(Resource.Id.tv_system_title).Text = GetString(Resource.String.CompanyName);
            view.FindViewById<TextView>(Resource.Id.tv_benefitsystem_title).Text =
                GetString(Resource.String.AppName);

            var logoutButton = view.FindViewById<Button>(Resource.Id.bt_logout);
            logoutButton.Text = Dictionary.Get("LogoutLinkText");
            // The cast means this fragment must be hosted by a BaseAuthenticatedActivity, or
            // logout throws InvalidCastException.
            logoutButton.Click += (sender, e) =>
            {
                // Clean up notifications first
                CancelNotifications();
                // The API logout is requested before the redirect, while the authenticated
                // activity is still active.
                IoC.Container.Resolve<IAccountService>().LogoutOnApi();
                ((BaseAuthenticatedActivity) Activity).RedirectToLogin();
            };

            var settingsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rview_settings);

            // The adapter needs a BaseActivity host and the dictionary to turn each option's title
            // key into text.
            var optionAdapter = new SettingsOptionAdapter((BaseActivity) Activity, Dictionary, GetOptionModels());
            var layoutManager = new LinearLayoutManager(Activity);

            settingsRecyclerView.SetLayoutManager(layoutManager);
            settingsRecyclerView.SetAdapter(optionAdapter);
            // With nested scrolling off, the list does not take scroll gestures for itself, so it
            // moves with the surrounding layout.
            settingsRecyclerView.NestedScrollingEnabled = false;

            return view;
        }


        /// <summary>
        /// The order of the list is the order shown on screen. The result has 6 entries, or 7 when
        /// settings interests are enabled, in which case interests comes second, after personal
        /// details.
        /// </summary>
        private List<SettingsOptionModel> GetOptionModels()
        {
            // Contact us and About both open GridContentPageActivity. They differ only in the
            // content node id read from the dictionary and passed as the NodeId extra.
            var contactUsIntent = new Intent(Activity, typeof(GridContentPageActivity));
            contactUsIntent.PutExtra(App.Enums.EIntentExtra.NodeId.ToString(), Dictionary.Get("contactUsPageNodeId"));

            var aboutPageIntent = new Intent(Activity, typeof(GridContentPageActivity));
            aboutPageIntent.PutExtra(App.Enums.EIntentExtra.NodeId.ToString(), Dictionary.Get("aboutPageNodeId"));

            var options = new List<SettingsOptionModel>
            {
                new SettingsOptionModel
                {
                    TitleDictionaryKey = "MyProfilePersonalDetails",
                    Intent = new Intent(Activity, typeof(SettingsPersonalDetailsActivity)),
                    IconResId = Resource.Drawable.ic_my_account
                }
            };
            
            // The feature flag is read each time the list is built, so the entry follows the
            // current value of the features service.
            if (_featuresService.IsSettingsInterestsEnabled())
            {
                options.Add(new SettingsOptionModel
                {
                    TitleDictionaryKey = "MyProfileInterests",
                    Intent = new Intent(Activity, typeof(SettingInterestsActivity)),
                    IconResId = Resource.Drawable.ic_my_interest
                });
            }

            options.Add(new SettingsOptionModel
                {
                    TitleDictionaryKey = "MyProfilePrivacyTabText",
                    Intent = new Intent(Activity, typeof(SettingPrivacyActivity)),
                    IconResId = Resource.Drawable.ic_privacy
                });
            options.Add(new SettingsOptionModel
            {
                TitleDictionaryKey = "MyProfileSecurity",
                Intent = new Intent(Activity, typeof(SettingSecurityActivity)),
                IconResId = Resource.Drawable.ic_security
            });
            options.Add(new SettingsOptionModel
            {
                TitleDictionaryKey = "LinkAccountText",
                Intent = new Intent(Activity, typeof(SettingsManageLinkActivity)),
                IconResId = Resource.Drawable.ic_friends_family
            });
            options.Add(new SettingsOptionModel
                {
                    TitleDictionaryKey = "aboutPageTitle",
                    Intent = aboutPageIntent,
                    IconResId = Resource.Drawable.ic_about
                }
            );
            options.Add(new SettingsOptionModel
                {
                    TitleDictionaryKey = "ContactUsPageTitle",
                    Intent = contactUsIntent,
                    IconResId = Resource.Drawable.ic_contact
                }
            );

            return options;
        }

        /// <summary>
        /// Cancels the notifications of both notification managers for this activity, so none are
        /// left showing after logout.
        /// </summary>
        private void CancelNotifications()
        {
            IoC.Container.Resolve<IQolNotificationManager>().CancelNotification(Activity);
            IoC.Container.Resolve<IHlqNotificationManager>().CancelNotification(Activity);
        }
    }
}
