/*
 * Lists every quote in a vertical RecyclerView, newest first, with headings inserted between
 * groups by ListAdapterHelper. OnCreateView loads local quotes and builds the adapter.
 * RefreshWithServerData pulls fresh quotes on a background task, reloads the list and hands it to
 * the adapter on the UI thread, which requires OnCreateView to have created the adapter first.
 */
using Android.OS;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.UI.Adapters.Quotes;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using DallaVik.Droid.App.Helpers;
using Android.App;

namespace DallaVik.Droid.UI.Fragments.Quote
{
    public class QuoteFragment : BaseFragment
    {
        private readonly IQuoteService _quoteService;
        private QuoteAdapter _adapter;
        private List<QuoteModel> _quotes = new List<QuoteModel>();
        /// <summary>
        /// All quote cards in this list use the date-card style.
        /// </summary>
        private readonly QuoteAdapterSettings QUOTE_ADAPTER_SETTINGS = new QuoteAdapterSettings()
        {
            CardType = App.Enums.EQuoteCardType.EDateCard
        };

        public QuoteFragment(
            IQuoteService quoteService)
        {
            _quoteService = quoteService;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The quotes are loaded before the adapter is built, so the adapter starts with the
            // sorted and headed list.
            GetQuotes();
            var view = inflater.Inflate(Resource.Layout.fragment_quote, container, false);

            var quotesRecycleManager = view.FindViewById<RecyclerView>(Resource.Id.quote_recycle_manager);
            _adapter = new QuoteAdapter(Activity, _quoteService, QUOTE_ADAPTER_SETTINGS, _quotes);
            LinearLayoutManager quotesLayoutManager = new LinearLayoutManager(Activity);
            quotesRecycleManager.NestedScrollingEnabled = false;
            quotesRecycleManager.SetLayoutManager(quotesLayoutManager);
            quotesRecycleManager.SetAdapter(_adapter);
            // A null item animator means adapter updates redraw rows without animation.
            quotesRecycleManager.SetItemAnimator(null);
            return view;
        }

        public void RefreshWithServerData()
        {
            Task.Run(async () =>
            {
                await _quoteService.PullFromServerAsync(LanguageHelper.GetCurrentCulture());
                GetQuotes();

                // The null check skips the UI update when the fragment no longer has an activity
                // by the time the server pull finishes.
                Activity?.RunOnUiThread(() =>
                {
                    _adapter.Update(_quotes);
                });
            });
        }

        /// <summary>
        /// Replaces _quotes with a new list each time rather than changing the old one, so the
        /// adapter only sees new data through Update.
        /// </summary>
        public void GetQuotes()
        {
            _quotes = _quoteService.GetAll().OrderByDescending(a => a.Date).ToList();
            _quotes = new ListAdapterHelper<QuoteModel>().AddHeadingsToList(_quotes);
        }
    }
}
