/*
 * Builds the dashboard home screen: a greeting, a horizontal row of recommended articles, a row of
 * recommended mindfulness modules, a favourites link and a quote-of-the-week card. The constructor
 * takes the services and the preloaded user and recommendation lists. OnAttach loads the favourite
 * icons and colours, and OnCreateView inflates the layout, builds both rows and then wires the
 * quote card. The public Update methods let the owning dashboard push new data later. Most of them
 * hop to the UI thread before touching views, and all of them rely on OnCreateView having already
 * created the views and adapters they use.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Enum;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Article;
using DallaVik.Droid.UI.Activities.Favourites;
using DallaVik.Droid.UI.Activities.Quote;
using DallaVik.Droid.UI.Adapters.Articles;
using DallaVik.Droid.UI.Adapters.Mindfulness;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Android.Widget.ImageView;

namespace DallaVik.Droid.UI.Fragments
{
    public class HomeFragment : DashboardFragment
    {
        private readonly IDashboardEventHandler _dashboardEventHandler;
        private readonly IMindfulnessModuleService _mindfulnessService;
        private readonly IArticlesService _articlesService;
        private readonly IQuoteService _quoteService;
        private readonly IUserService _userService;
        private UserModel _user;
        private List<MindfulnessModuleModel> _recommendedMindfulnessModules;
        private List<ArticlePreviewModel> _recommendedArticles;
        private ArticlePreviewAdapter _articlesAdapter;
        private MindfulnessModuleAdapter _mindfulnessAdapter;

        private TextView _welcomeView;

        /// <summary>
        /// Filled in OnAttach. SetFavouriteIcon swaps between this drawable and the selected one,
        /// so both must be loaded before any quote card is drawn.
        /// </summary>
        public Drawable _favouriteIconUnselected { get; set; }
        public Drawable _favouriteIconSelected { get; set; }
        /// <summary>
        /// Tint colours paired with the two favourite drawables. They are resolved once from colour
        /// resources in OnAttach.
        /// </summary>
        private Color _favouriteSelectedColor;
        private Color _favouriteUnselectedColor;

        private TextView _quoteView;
        private TextView _quoteeView;
        private ImageView _quoteIcon;
        private View _quoteContainer;
        private View _quoteBorder;
        private ImageView _quoteFavouriteIcon;
        private ImageView _quoteRemove;

        /// <summary>
        /// The quote shown in the card. It is reloaded by every UpdateQuoteOfTheWeek call and can
        /// be null when the service has no latest quote.
        /// </summary>
        private QuoteModel _quote;

        public HomeFragment(
            IDashboardEventHandler dashboardEventHandler,
            string name, IDictionaryItemService dictionary,
            IMindfulnessModuleService mindfulnessService,
            IArticlesService articlesService,
            IQuoteService quoteService,
            IUserService userService,
            UserModel user,
            List<MindfulnessModuleModel> recommendedMindfulness,
            List<ArticlePreviewModel> recommendedArticles) : base(name, dictionary)

        {
            _dashboardEventHandler = dashboardEventHandler;
            _mindfulnessService = mindfulnessService;
            _articlesService = articlesService;
            _recommendedMindfulnessModules = recommendedMindfulness;
            _recommendedArticles = recommendedArticles;
            _quoteService = quoteService;
            _userService = userService;
            _user = user;
        }

        /// <summary>
        /// The colours and drawables are resolved here, before base.OnAttach and before
        /// OnCreateView runs. This means SetFavouriteIcon always has them ready when the quote card
        /// is first drawn.
        /// </summary>
        public override void OnAttach(Context context)
        {
            _favouriteSelectedColor = new Color(ContextCompat.GetColor(Activity, Resource.Color.iconSelectedColorPink));
            _favouriteUnselectedColor = new Color(ContextCompat.GetColor(Activity, Resource.Color.iconUnselectedColor));
            _favouriteIconSelected = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.icon_favourite_selected, null);
            _favouriteIconUnselected = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.icon_favourite_unselected, null);
            base.OnAttach(context);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated with attachToRoot false because the fragment manager adds the
            // returned view to the container itself.
            var view = inflater.Inflate(Resource.Layout.fragment_home, container, false);
            _welcomeView = view.FindViewById<TextView>(Resource.Id.dashboard_welcome_view);
            var listViewsContainer = view.FindViewById<LinearLayout>(Resource.Id.dashboard_list_views_container);
            // Each Create call appends its section to the end of the container. This call order
            // therefore puts the articles row above the mindfulness row.
            CreateArticleRecycleView(listViewsContainer);
            CreateMindfulnessRecycleView(listViewsContainer);

            var descriptionTextView = view.FindViewById<TextView>(Resource.Id.dashboard_favourites_description);
            descriptionTextView.Text = Dictionary.Get("AppMyFavouritesLinkText");
            var favourites = view.FindViewById<LinearLayout>(Resource.Id.favourites_section);
            var favouriteIcon = view.FindViewById<ProgressBar>(Resource.Id.dashboard_favourites_icon);
            favourites.Click += (sender, e) =>
            {
                Context.StartActivity(typeof(FavouritesActivity));
            };

            // This must come after _welcomeView is found above, since UpdateUsersName writes
            // straight into it.
            UpdateUsersName(_user.FirstName);

            SetupQuotesSection(view);

            return view;
        }

        /// <summary>
        /// The quote views are all looked up before UpdateQuoteOfTheWeek is called, because that
        /// method writes into every one of them.
        /// </summary>
        private void SetupQuotesSection(View view)
        {
            _quoteView = view.FindViewById<TextView>(Resource.Id.montly_quote_text);
            _quoteeView = view.FindViewById<TextView>(Resource.Id.montly_quote_quote);
            _quoteIcon = view.FindViewById<ImageView>(Resource.Id.montly_quote_icon);
            _quoteContainer = view.FindViewById(Resource.Id.dashboard_quote_section);
            _quoteBorder = view.FindViewById<View>(Resource.Id.montly_quote_border);
            _quoteRemove = view.FindViewById<ImageView>(Resource.Id.montly_quote_remove);
            _quoteFavouriteIcon = view.FindViewById<ImageView>(Resource.Id.montly_quote_favourite_icon);

            var viewAllQuotesButton = view.FindViewById<TextView>(Resource.Id.dashboard_see_all_quotes);
            viewAllQuotesButton.Text = Dictionary.Get("AppViewAllQuotesButtonText");
            var quoteSection = view.FindViewById<LinearLayout>(Resource.Id.view_all_quotes_section);
            quoteSection.Click += (sender, e) =>
            {
                Context.StartActivity(typeof(AllQuotesActivity));
            };

            // OnCreateView runs on the UI thread, and RunOnUiThread runs its action at once when
            // already on that thread. So _quote is loaded before the null check at the end of this
            // method.
            UpdateQuoteOfTheWeek();

            // Hides the card immediately and records the quote id on the user.
            // UpdateQuoteOfTheWeek compares that id with the latest quote, so the same quote stays
            // hidden on later refreshes.
            _quoteRemove.Click += (sender, e) =>
            {
                _quoteContainer.Visibility = ViewStates.Gone;
                _userService.SetQuoteIdHidden(_quote.Id);
            };

            // Flips the flag and redraws the icon straight away, then saves the new value on a
            // background task with the current culture so the UI thread does not wait on the
            // service.
            _quoteFavouriteIcon.Click += (sender, e) =>
            {
                _quote.IsFavourite = !_quote.IsFavourite;
                SetFavouriteIcon(_quoteFavouriteIcon, _quote.IsFavourite);
                Task.Run(() =>
                {
                    // Update service
                    _quoteService.SetIsFavourite(LanguageHelper.GetCurrentCulture(), _quote.Id, _quote.IsFavourite);
                });
            };

            // With no latest quote, the "view all quotes" link is hidden as well as the card.
            if (_quote == null)
            {
                quoteSection.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Each call fetches the latest quote and the current colour again, so it can be used to
        /// refresh the card after data changes. The card is shown only when a quote exists and its
        /// id differs from the user's hidden quote id. For example, if the latest quote has id 7
        /// and QuoteIdHidden is 7, the card is set to Gone.
        /// </summary>
        public void UpdateQuoteOfTheWeek()
        {
            Activity.RunOnUiThread(() =>
            {
                _quote = _quoteService.GetLatest();
                // Color.ParseColor takes a colour string such as "#RRGGBB" and turns it into the
                // single tint used for the text, icon, border and remove button.
                var quoteColorInt = Color.ParseColor(_quoteService.GetCurrentColor());
                if (_quote == null || _userService.GetCurrentUser().QuoteIdHidden == _quote.Id)
                {
                    _quoteContainer.Visibility = ViewStates.Gone;
                }
                else
                {
                    _quoteContainer.Visibility = ViewStates.Visible;
                    _quoteView.SetTextColor(quoteColorInt);
                    _quoteView.Text = _quote.Text;
                    _quoteeView.Text = _quote.Quotee;
                    // Mutate gives this ImageView's drawable its own state, so the tint below does
                    // not spread to other views that load the same drawable resource.
                    _quoteIcon.Drawable.Mutate();
                    DrawableCompat.SetTint(_quoteIcon.Drawable, quoteColorInt);
                    _quoteBorder.SetBackgroundColor(quoteColorInt);
                    DrawableCompat.SetTint(_quoteRemove.Drawable, quoteColorInt);

                    SetFavouriteIcon(_quoteFavouriteIcon, _quote.IsFavourite);
                }
            });
        }

        /// <summary>
        /// Swaps both the image and its colour filter. SrcIn keeps the drawable's shape and paints
        /// it entirely in the chosen colour.
        /// </summary>
        private void SetFavouriteIcon(ImageView icon, bool isFavourite)
        {
            if (isFavourite)
            {
                icon.SetColorFilter(_favouriteSelectedColor, PorterDuff.Mode.SrcIn);
                icon.SetImageDrawable(_favouriteIconSelected);
            }
            else
            {
                icon.SetColorFilter(_favouriteUnselectedColor, PorterDuff.Mode.SrcIn);
                icon.SetImageDrawable(_favouriteIconUnselected);
            }
        }

        /// <summary>
        /// The dictionary text is used as a format string, and the name replaces its {0}
        /// placeholder.
        /// </summary>
        private void UpdateUsersName(string name)
        {
            _welcomeView.Text =string.Format(Dictionary.Get("DashboardWelcomeMember"), name);
            _welcomeView.Invalidate();
        }

        /// <summary>
        /// Both rows reuse the fragment_home_recycle_header layout, which holds a heading, a "view
        /// all" button and a RecyclerView. The layout is inflated without a parent and then
        /// appended to the given parent at the end.
        /// </summary>
        private void CreateArticleRecycleView(ViewGroup parent)
        {
            
            var recyclerViewHeadingWrapper = LayoutInflater.Inflate(Resource.Layout.fragment_home_recycle_header, null);
            var headingTextView = recyclerViewHeadingWrapper.FindViewById<TextView>(Resource.Id.home_recycle_heading);
            headingTextView.Text = Dictionary.Get("DashboardRecommendedArticlesTitle");
            var viewAllButton = recyclerViewHeadingWrapper.FindViewById<TextView>(Resource.Id.home_recycle_view_all_button);
            viewAllButton.Text = Dictionary.Get("ViewAllButtonText");
            viewAllButton.Click += (sender, e) =>
            {
                Context.StartActivity(typeof(RecommendedArticlesActivity));
            };

            RecyclerView articlesRecyclerview = recyclerViewHeadingWrapper.FindViewById<RecyclerView>(Resource.Id.home_recycle_recycle_view);

            // Article cards are not removed when unfavourited and have no favourites callback,
            // unlike the mindfulness row, which reports favourite changes back to the dashboard.
            ArticleAdapterSettings articleSettings = new ArticleAdapterSettings()
            {
                CardType = App.Enums.EArticleCardType.Vertical,
                RemoveOnUnfavourite = false,
                FavouritesClickCallback = null,
            };
            _articlesAdapter = new ArticlePreviewAdapter(Activity, _articlesService, _recommendedArticles, articleSettings);
           
            LinearLayoutManager articlesLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            // Turning off change animations stops updated cards from cross-fading when the adapter
            // refreshes items.
            articlesRecyclerview.GetItemAnimator().SupportsChangeAnimations = false;
            articlesRecyclerview.SetLayoutManager(articlesLayoutManager);
            articlesRecyclerview.SetAdapter(_articlesAdapter);
            parent.AddView(recyclerViewHeadingWrapper);
        }

        private void CreateMindfulnessRecycleView(ViewGroup parent)
        {
            var recyclerViewHeadingWrapper = LayoutInflater.Inflate(Resource.Layout.fragment_home_recycle_header, null);
            var headingTextView = recyclerViewHeadingWrapper.FindViewById<TextView>(Resource.Id.home_recycle_heading);
            headingTextView.Text = Dictionary.Get("DashboardRecommendedMindfulnessTitle");
            var viewAllButton = recyclerViewHeadingWrapper.FindViewById<TextView>(Resource.Id.home_recycle_view_all_button);
            // The mindfulness row has no "view all" screen, so the shared header's button is
            // hidden.
            viewAllButton.Visibility = ViewStates.Gone;

            RecyclerView mindfulnessRecyclerview = recyclerViewHeadingWrapper.FindViewById<RecyclerView>(Resource.Id.home_recycle_recycle_view);

            MindfulnessAdapterSettings mindfulnessSettings = new MindfulnessAdapterSettings()
            {
                CardType = App.Enums.EMindfulnessCardType.Vertical,
                RemoveOnUnfavourite = false,
                FavouritesClickCallback = _dashboardEventHandler.UpdateMindfulnessData,
            };
            // The user's audio gender preference is passed in at creation. UpdateMaleVoiceOnHome
            // changes it later.
            _mindfulnessAdapter = new MindfulnessModuleAdapter(Activity, _dashboardEventHandler, _mindfulnessService, _recommendedMindfulnessModules, mindfulnessSettings, _user.MaleAudioGenderPreference);

            LinearLayoutManager mindfulnessLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            mindfulnessRecyclerview.GetItemAnimator().SupportsChangeAnimations = false;
            mindfulnessRecyclerview.SetLayoutManager(mindfulnessLayoutManager);
            mindfulnessRecyclerview.SetAdapter(_mindfulnessAdapter);
            parent.AddView(recyclerViewHeadingWrapper);
        }

        /// <summary>
        /// Stores the list, then applies it to the adapter on the UI thread so callers can run on a
        /// background thread. This needs OnCreateView to have run first, since the adapter is
        /// created there.
        /// </summary>
        public void UpdateMindfulnessModules(List<MindfulnessModuleModel> recommendedMindfulnessModules)
        {
            this._recommendedMindfulnessModules = recommendedMindfulnessModules;
            Activity.RunOnUiThread(() =>
            {
                _mindfulnessAdapter.UpdateModules(recommendedMindfulnessModules);
            });
        }

        /// <summary>
        /// Works the same way as UpdateMindfulnessModules, but for the articles row and its
        /// adapter.
        /// </summary>
        public void UpdateArticles(List<ArticlePreviewModel> articles)
        {
            this._recommendedArticles = articles;
            Activity.RunOnUiThread(() =>
            {
                _articlesAdapter.UpdateArticles(articles);
            });
        }

        /// <summary>
        /// Forwards the voice preference to the mindfulness adapter directly, without switching
        /// threads.
        /// </summary>
        public void UpdateMaleVoiceOnHome(bool isMale)
        {
            _mindfulnessAdapter.UpdateMaleVoice(isMale);
        }

        /// <summary>
        /// Replaces the cached user and rewrites the greeting at once, so it needs the view to
        /// exist and the call to be made on the UI thread.
        /// </summary>
        public void UpdateUser(UserModel user)
        {
            _user = user;
            UpdateUsersName(_user.FirstName);
        }
    }

}
