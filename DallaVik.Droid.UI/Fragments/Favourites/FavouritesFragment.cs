/*
 * Shows the user's favourite articles, mindfulness modules and quotes as three stacked sections,
 * each with a subheading and its own RecyclerView, plus an empty-state message when nothing is
 * favourited. OnCreateView reads the three favourite lists from their services, builds one adapter
 * per section and then sets visibility through UpdateTotalCount. Each adapter removes a card when
 * it is unfavourited and calls UpdateTotalCount, so sections disappear and the empty message
 * appears as the user removes items. RefreshWithServerData fetches favourites from the server in
 * the background and then reloads all three lists into the existing adapters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Adapters.Articles;
using DallaVik.Droid.UI.Adapters.Mindfulness;
using DallaVik.Droid.UI.Adapters.Quotes;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.Fragments.Base;
using Unity;

namespace DallaVik.Droid.UI.Fragments.Favourites
{
    public class FavouritesFragment : BaseFragment
    {
        private readonly IArticlesService _articlesService;
        private readonly IMindfulnessModuleService _mindfulnessModuleService;
        private readonly IQuoteService _quoteService;
        private readonly IFavouritesService _favouritesService;
        private MindfulnessModuleAdapter _mindfulnessAdapter;
        private ArticlePreviewAdapter _articleAdapter;
        private QuoteAdapter _quoteAdapter;
        private TextView _articlesSubheading;
        private TextView _mindfulnessSubheading;
        private TextView _quotesSubheading;
        private LinearLayout _mindfulnessSubheadingContainer;
        private LinearLayout _articlesSubheadingContainer;
        private LinearLayout _quotesSubheadingContainer;
        private LinearLayout _emptyFavouritesContainer;
        private RecyclerView _mindfulnessRecyclerView;
        private RecyclerView _articleRecyclerView;
        private RecyclerView _quotesRecyclerView;
        private LinearLayout _titleContainer;
        private View _titleUnderline;

        /// <summary>
        /// Sum of the three adapters' item counts; it reads all three adapters without a null
        /// check, so it is only valid after OnCreateView has created them.
        /// </summary>
        private int _totalFavouritesCount
        {
            get => _mindfulnessAdapter.ItemCount + _articleAdapter.ItemCount + _quoteAdapter.ItemCount;
        }
        
        private List<MindfulnessModuleModel> _favouriteMindfulnessModules = new List<MindfulnessModuleModel>();
        private List<ArticlePreviewModel> _favouriteArticles = new List<ArticlePreviewModel>();
        private List<QuoteModel> _favouriteQuotes = new List<QuoteModel>();
        
        public FavouritesFragment(IArticlesService articlesService, IMindfulnessModuleService mindfulnessModuleService, IQuoteService quoteService, IFavouritesService favouritesService)
        {
            _articlesService = articlesService;
            _mindfulnessModuleService = mindfulnessModuleService;
            _quoteService = quoteService;
            _favouritesService = favouritesService;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _favouriteMindfulnessModules = _mindfulnessModuleService.GetFavourites().ToList();
            _favouriteArticles = _articlesService.GetFavourites().ToList();
            _favouriteQuotes = _quoteService.GetFavourites().ToList();

            var view = inflater.Inflate(Resource.Layout.FragmentFavourites, container, false);
            
            // Articles
            var articleRowViewModel = base.LayoutInflater.Inflate(Resource.Layout.PartialFavouritesRow, null);

            // Each row is inflated separately and searched on its own view, so the shared ids
            // SubheadingText, SubheadingContainer and RecyclerView resolve to that row's controls
            // only.
            _articlesSubheading = articleRowViewModel.FindViewById<TextView>(Resource.Id.SubheadingText);
            _articlesSubheadingContainer = articleRowViewModel.FindViewById<LinearLayout>(Resource.Id.SubheadingContainer);
            _articlesSubheading.Text = Dictionary.Get("MyFavouriteArticles");
            _articleRecyclerView = articleRowViewModel.FindViewById<RecyclerView>(Resource.Id.RecyclerView);

            // RemoveOnUnfavourite and the callback keep the screen in step: unfavouriting drops
            // the card, then UpdateTotalCount re-evaluates which sections and whether the empty
            // message are shown. The other two sections use the same pair of settings.
            var articleSettings = new ArticleAdapterSettings
            {
                CardType = App.Enums.EArticleCardType.Large,
                RemoveOnUnfavourite = true,
                FavouritesClickCallback = UpdateTotalCount
            };

            _articleAdapter = new ArticlePreviewAdapter(Activity, _articlesService, _favouriteArticles, articleSettings);
            var articleLayoutManager = new LinearLayoutManager(Activity);
            _articleRecyclerView.NestedScrollingEnabled = false;
            _articleRecyclerView.SetLayoutManager(articleLayoutManager);
            _articleRecyclerView.SetAdapter(_articleAdapter);
            _articleRecyclerView.SetItemAnimator(null);

            // Mindfulness
            var mindfulnessRowViewModel = LayoutInflater.Inflate(Resource.Layout.PartialFavouritesRow, null);
            
            _mindfulnessSubheading = mindfulnessRowViewModel.FindViewById<TextView>(Resource.Id.SubheadingText);
            _mindfulnessSubheading.Text = Dictionary.Get("MyFavouriteModules");
            _mindfulnessSubheadingContainer = mindfulnessRowViewModel.FindViewById<LinearLayout>(Resource.Id.SubheadingContainer);
            _mindfulnessRecyclerView = mindfulnessRowViewModel.FindViewById<RecyclerView>(Resource.Id.RecyclerView);
            
            var mindfulnessCardSettings = new MindfulnessAdapterSettings
            {
                CardType = App.Enums.EMindfulnessCardType.Large,
                RemoveOnUnfavourite = true,
                FavouritesClickCallback = UpdateTotalCount
            };
            
            // Also passes null as the second argument and the current user's
            // MaleAudioGenderPreference, read from an IUserService resolved from the container at
            // this point.
            _mindfulnessAdapter = new MindfulnessModuleAdapter(Activity, null, _mindfulnessModuleService, _favouriteMindfulnessModules, mindfulnessCardSettings, IoC.Container.Resolve<IUserService>().GetCurrentUser().MaleAudioGenderPreference);
            var mindfulnessLayoutManager = new LinearLayoutManager(Activity);
            _mindfulnessRecyclerView.NestedScrollingEnabled = false;
            _mindfulnessRecyclerView.SetLayoutManager(mindfulnessLayoutManager);
            _mindfulnessRecyclerView.SetAdapter(_mindfulnessAdapter);
            _mindfulnessRecyclerView.SetItemAnimator(null);
            
            // Quotes
            var quoteRowViewModel = LayoutInflater.Inflate(Resource.Layout.PartialFavouritesRow, null);
            
            _quotesSubheading = quoteRowViewModel.FindViewById<TextView>(Resource.Id.SubheadingText);
            _quotesSubheading.Text = Dictionary.Get("FavourtiesQuoteTitleText");
            _quotesSubheadingContainer = quoteRowViewModel.FindViewById<LinearLayout>(Resource.Id.SubheadingContainer);
            _quotesRecyclerView = quoteRowViewModel.FindViewById<RecyclerView>(Resource.Id.RecyclerView);
            
            var quoteSettings = new QuoteAdapterSettings
            {
                CardType = App.Enums.EQuoteCardType.ENoDateCard,
                RemoveOnUnfavourite = true,
                FavouritesClickCallback = UpdateTotalCount
            };
            
            _quoteAdapter = new QuoteAdapter(Activity, _quoteService, quoteSettings, _favouriteQuotes);
            var quoteLayoutManager = new LinearLayoutManager(Activity);
            _quotesRecyclerView.NestedScrollingEnabled = false;
            _quotesRecyclerView.SetLayoutManager(quoteLayoutManager);
            _quotesRecyclerView.SetAdapter(_quoteAdapter);
            _quotesRecyclerView.SetItemAnimator(null);
            
            // Views
            var favouritesAdaptersContainer = view.FindViewById<LinearLayout>(Resource.Id.FavouritesAdaptersContainer);
            
            // Rows are added in this order, so the screen shows articles, then mindfulness
            // modules, then quotes.
            favouritesAdaptersContainer.AddView(articleRowViewModel);
            favouritesAdaptersContainer.AddView(mindfulnessRowViewModel);
            favouritesAdaptersContainer.AddView(quoteRowViewModel);
            
            _titleContainer = view.FindViewById<LinearLayout>(Resource.Id.TitleContainer);
            _titleUnderline = view.FindViewById<View>(Resource.Id.TitleUnderline);
            
            _emptyFavouritesContainer = view.FindViewById<LinearLayout>(Resource.Id.EmptyFavouritesContainer);
            
            var emptyTitle = view.FindViewById<TextView>(Resource.Id.EmptyTitle);
            // Only the description is shown in the empty state; the title is hidden.
            emptyTitle.Visibility = ViewStates.Gone;
            
            var emptyDescription = view.FindViewById<TextView>(Resource.Id.EmptyDescription);
            emptyDescription.Text = Dictionary.Get("NoFavouritesSubTitle");

            // Sets the initial visibility now that all three adapters exist; this runs on the UI
            // thread, so the RunOnUiThread inside UpdateTotalCount executes its work immediately.
            UpdateTotalCount();

            return view;
        }

        public void RefreshWithServerData()
        {
            // Runs on a background thread; UpdateViewWithData is called from that thread and posts
            // its own view work to the UI thread.
            Task.Run(async () =>
            {
                await _favouritesService.GetFromServer(LanguageHelper.GetCurrentCulture());

                UpdateViewWithData();
            });
        }
        
        /// <summary>
        /// Re-reads all three favourite lists on the calling thread, then posts the adapter updates
        /// and the visibility update to the UI thread in that order, so visibility is judged on the
        /// new item counts. From a background thread both actions are queued one after the other;
        /// from the UI thread both run immediately in that order.
        /// </summary>
        public void UpdateViewWithData()
        {
            _favouriteMindfulnessModules = _mindfulnessModuleService.GetFavourites().ToList();
            _favouriteArticles = _articlesService.GetFavourites().ToList();
            _favouriteQuotes = _quoteService.GetFavourites().ToList();
            
            Activity.RunOnUiThread(() =>
            {
                _mindfulnessAdapter.UpdateModules(_favouriteMindfulnessModules);
                _articleAdapter.UpdateArticles(_favouriteArticles);
                _quoteAdapter.Update(_favouriteQuotes);
            });

            UpdateTotalCount();
        }

        /// <summary>
        /// Stores no count: it shows or hides each section by its adapter's item count and shows
        /// the empty container only when all three are empty. For example, 0 articles, 2 modules
        /// and 0 quotes hide the article and quote sections, give a total of 2, and so hide the
        /// empty container. It always posts to the UI thread, so it can serve as the adapters'
        /// callback from any thread.
        /// </summary>
        public void UpdateTotalCount()
        {
            Activity.RunOnUiThread(() =>
            {
                ShowHideAdapter(_articleAdapter, _articlesSubheadingContainer, _articleRecyclerView);
                ShowHideAdapter(_mindfulnessAdapter, _mindfulnessSubheadingContainer, _mindfulnessRecyclerView);
                ShowHideAdapter(_quoteAdapter, _quotesSubheadingContainer, _quotesRecyclerView);

                if (_totalFavouritesCount == 0)
                {
                    _emptyFavouritesContainer.Visibility = ViewStates.Visible;

                    return;
                }

                _emptyFavouritesContainer.Visibility = ViewStates.Gone;
            });
        }
        
        /// <summary>
        /// A section with no items has both its subheading container and its list hidden, otherwise
        /// both are shown; a null adapter leaves the views unchanged.
        /// </summary>
        private void ShowHideAdapter(RecyclerView.Adapter adapter, LinearLayout container, RecyclerView recyclerView)
        {
            if (adapter == null)
            {
                return;
            }
            
            if (adapter.ItemCount == 0)
            {
                container.Visibility = ViewStates.Gone;
                recyclerView.Visibility = ViewStates.Gone;

                return;
            }
                
            container.Visibility = ViewStates.Visible;
            recyclerView.Visibility = ViewStates.Visible;
        }
    }
}
