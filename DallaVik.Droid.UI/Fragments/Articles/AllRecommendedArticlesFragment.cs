/*
 * Shows every recommended article as large cards in a single vertical list. OnCreateView loads the
 * cached list from the articles service, sorted by SortOrder, and hands it to an
 * ArticlePreviewAdapter. RefreshWithServerData later pulls fresh data for the current culture on a
 * background thread, reloads the sorted list and passes it to the same adapter on the UI thread.
 * OnCreateView must run before any refresh, because the refresh uses the adapter and the host
 * activity.
 */
using DallaVik.Droid.UI.Adapters.Articles;
using DallaVik.Droid.UI.Fragments.Base;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.App.Enums;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace DallaVik.Droid.UI.Fragments.Articles
{
    public class AllRecommendedArticlesFragment : BaseFragment
    {
        private readonly IArticlesService _articlesService;
        private readonly ArticleAdapterSettings _articleAdapterSettings;
        private ArticlePreviewAdapter _adapter;

        private List<ArticlePreviewModel> _articles = new List<ArticlePreviewModel>();

        public AllRecommendedArticlesFragment(IArticlesService articlesService)
        {
            _articlesService = articlesService;
            
            // Unfavouriting a card here leaves it in the list, unlike the favourites screen, which
            // sets RemoveOnUnfavourite to true.
            _articleAdapterSettings = new ArticleAdapterSettings
            {
                CardType = EArticleCardType.Large,
                RemoveOnUnfavourite = false
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Loaded before the adapter is built, so the adapter starts with the current cached
            // articles rather than the empty initial list.
            GetArticles();
            
            var view = inflater.Inflate(Resource.Layout.FragmentSingleItemOptionsList, container, false);

            var mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);

            _adapter = new ArticlePreviewAdapter(Activity,_articlesService, _articles, _articleAdapterSettings);

            var mLayoutManager = new LinearLayoutManager(Activity);
            mRecyclerView.NestedScrollingEnabled = false;
            mRecyclerView.SetLayoutManager(mLayoutManager);
            mRecyclerView.SetAdapter(_adapter);
            mRecyclerView.SetItemAnimator(null);

            return view;
        }

        public void RefreshWithServerData()
        {
            // Runs off the UI thread; only the adapter update is posted back to the UI thread.
            Task.Run(async () =>
            {
                await _articlesService.PullAllRecommendedFromServerAsync(DallaVik.Droid.App.Helpers.LanguageHelper.GetCurrentCulture());
                GetArticles();

                Activity.RunOnUiThread(() => _adapter.UpdateArticles(_articles));
            });
        }

        public void GetArticles()
        {
            // Assigns a new list instead of changing the old one, so an adapter built earlier is
            // given the new articles through UpdateArticles.
            _articles = _articlesService.GetAllRecommendedArticlesMeta().OrderBy(a => a.SortOrder).ToList();
        }
    }
}
