/*
 * Drives the dashboard's ViewPager with four tab fragments built once in the constructor: home,
 * mindfulness, my data and appointments. The pager reads fragments and titles by position from one
 * list, whose order sets the tab order. The Update methods send fresh data only to the fragments
 * that show it, so callers refresh a tab without rebuilding the adapter.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Droid.UI.Fragments;
using DallaVik.Droid.UI.Fragments.Appointments;
using DallaVik.Droid.UI.Fragments.Mindfulness;
using DallaVik.Droid.UI.Fragments.MyData;
using DallaVik.Droid.UI.Interfaces;

namespace DallaVik.Droid.UI.Adapters.Dashboard
{
    public class DashboardAdapter : FragmentPagerAdapter
    {
        private readonly HomeFragment _homeFragment;
        private readonly MindfulnessFragment _mindfulnessFragment;
        private readonly MyDataFragment _myDataFragment;
        private readonly AppointmentsFragment _appointmentsFragment;
        /// <summary>
        /// Its order, home, mindfulness, my data, appointments, sets tab positions 0 to 3 for
        /// GetItem, the titles and GetTabView.
        /// </summary>
        private readonly List<DashboardFragment> _fragments;

        public DashboardAdapter(IDashboardEventHandler dashboardEventHandler, FragmentManager fragmentManager,
            IDictionaryItemService dictionary, IMindfulnessModuleService mindfulnessService, IArticlesService articlesService,
            IUserService userService, IQuoteService quoteService, UserModel user, LinkAccountModel memberLink,
            List<MindfulnessModuleModel> allMindfulnessModules, List<MindfulnessModuleModel> recommendedMindfulnessModules,
            List<ArticlePreviewModel> recommendedArticles) : base(fragmentManager)
        {
            // Each tab's title comes from the dictionary and is passed into its fragment; the
            // adapter later reads it back through Name.
            _homeFragment = new HomeFragment(dashboardEventHandler, dictionary.Get("DashboardHomeTabText"), dictionary,
                mindfulnessService, articlesService, quoteService, userService, user, recommendedMindfulnessModules, recommendedArticles);
            _mindfulnessFragment = new MindfulnessFragment(dashboardEventHandler, dictionary.Get("DashboardMindfulnessTabText"), dictionary,
                userService, mindfulnessService, user, allMindfulnessModules, recommendedMindfulnessModules);
            // My data and appointments both receive the member link, so UpdateMemberLink must
            // update both of them.
            _myDataFragment = new MyDataFragment(dictionary.Get("DashboardMyDataTabText"), dictionary, userService, memberLink);
            _appointmentsFragment = new AppointmentsFragment(dictionary.Get("DashboardAppointmentsTabText"), dictionary, memberLink);

            _fragments = new List<DashboardFragment> { _homeFragment, _mindfulnessFragment, _myDataFragment, _appointmentsFragment };
        }

        /// <summary>
        /// Always four, the number of fragments built in the constructor.
        /// </summary>
        public override int Count => _fragments.Count;

        public override Fragment GetItem(int position)
        {
            return _fragments[position];
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // The title is the fragment's Name wrapped in a Java string for the Android API.
            return new Java.Lang.String(_fragments[position].Name);
        }

        /// <summary>
        /// Inflates a custom tab view with no parent and sets its text to the same name as the page
        /// title.
        /// </summary>
        public View GetTabView(Context context, int position)
        {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.dashboard_tab, null);
            view.FindViewById<TextView>(Resource.Id.tv_tab_text).Text = _fragments[position].Name;
            return view;
        }

        public void UpdateUser(UserModel user)
        {
            _homeFragment.UpdateUser(user);
        }

        public void UpdateAppointment()
        {
            // Takes no data; the appointments fragment reloads by itself.
            _appointmentsFragment.RefreshUI();
        }

        public void UpdateMemberLink(LinkAccountModel memberLink)
        {
            _myDataFragment.UpdateMemberLink(memberLink);
            _appointmentsFragment.UpdateMemberLink(memberLink);
        }

        public void UpdateMyDataFragment()
        {
            _myDataFragment.RefreshUI();
        }

        public void UpdateQuoteOfTheWeek()
        {
            _homeFragment.UpdateQuoteOfTheWeek();
        }

        public void UpdateMindfulnessData(List<MindfulnessModuleModel> allMindfulnessModules, List<MindfulnessModuleModel> recommendedMindfulnessModules)
        {
            // Home receives only the recommended modules, while the mindfulness tab receives both
            // the full list and the recommended one.
            _homeFragment.UpdateMindfulnessModules(recommendedMindfulnessModules);
            _mindfulnessFragment.UpdateMindfulnessModules(allMindfulnessModules, recommendedMindfulnessModules);
        }

        public void UpdatedArticleData(List<ArticlePreviewModel> recommendedArticles)
        {
            // Only home shows the recommended articles, so only home is updated.
            _homeFragment.UpdateArticles(recommendedArticles);
        }

        public void UpdateMaleVoiceOnHome(bool isMale)
        {
            _homeFragment.UpdateMaleVoiceOnHome(isMale);
        }
    }
}
