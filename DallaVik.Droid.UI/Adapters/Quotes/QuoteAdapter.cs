/*
 * Shows quotes in a RecyclerView as either month separator headers or quote cards, chosen per item
 * by the model's ViewType. For cards, the settings' CardType picks a dated launch layout or a
 * simple layout. Tapping a favourite icon flips IsFavourite locally and redraws the row at once,
 * then a background task saves the change through IQuoteService. When the settings ask for it, an
 * unfavourited quote is removed from the list, and the settings callback then runs on the UI
 * thread. _context must be an Activity, since every UI-thread call casts it to one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.Business.Enums;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.ViewHolders.MyData;
using DallaVik.Droid.UI.ViewHolders.Quote;
using QuoteViewHolder = DallaVik.Droid.UI.ViewHolders.Quote.QuoteViewHolder;

namespace DallaVik.Droid.UI.Adapters.Quotes
{
    public class QuoteAdapter : RecyclerView.Adapter
    {
        private readonly Context _context;
        private readonly QuoteAdapterSettings _settings;

        /// <summary>
        /// Read by binding and by click handlers; removals are posted to the UI thread so they do
        /// not race with binding.
        /// </summary>
        private List<QuoteModel> _quotes;
        private readonly IQuoteService _quoteService;
        /// <summary>
        /// Both favourite colours are resolved once in the constructor instead of on every bind.
        /// </summary>
        private Color _favouriteSelectedColor;
        private Color _favouriteUnselectedColor;

        public QuoteAdapter(Context context, IQuoteService quoteService, QuoteAdapterSettings settings, 
            List<QuoteModel> quotes)
        {
            _context = context;
            _settings = settings;
            _quotes = quotes;
            _favouriteSelectedColor = new Color(ContextCompat.GetColor(_context, Resource.Color.AU_Red));
            _favouriteUnselectedColor = new Color(ContextCompat.GetColor(_context, Resource.Color.defaultFavouriteQuote));
            _quoteService = quoteService;
        }

        public override int ItemCount => _quotes.Count;

        public override int GetItemViewType(int position)
        {
            // This value comes back as viewType in OnCreateViewHolder and as holder.ItemViewType
            // in OnBindViewHolder, so the two always agree.
            return (int)_quotes[position].ViewType;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var model = _quotes[position];
            if (holder.ItemViewType == (int)EDataListViewType.Data)//Quote
            {
                var vh = holder as QuoteViewHolder;
                vh.Quote.Text = model.Text;
                vh.Quotee.Text = model.Quotee;
                // The day and month views are written only when the holder found them. A quote
                // dated the 7th gives "07" for the day and the full month name for the month.
                if (vh.QuoteDateDay != null)
                    vh.QuoteDateDay.Text = model.Date.ToString("dd");
                if (vh.QuoteDateMonth != null)
                    vh.QuoteDateMonth.Text = model.Date.ToString("MMMM");

                // Holders are recycled, so the handler is attached only once per holder; attaching
                // on every bind would stack handlers, and one tap would toggle several times.
                if (!vh.EventsBound)
                {
                    vh.FavouriteIcon.Click += (sender, args) =>
                    {
                        // LayoutPosition is read at tap time, so the handler acts on whichever
                        // quote the recycled holder currently shows.
                        var quote = _quotes[vh.LayoutPosition];
                        quote.IsFavourite = !quote.IsFavourite;
                        
                        ((Activity)_context).RunOnUiThread(() => NotifyItemChanged(vh.LayoutPosition));
                        // The icon already shows the new state before the service call finishes,
                        // because the save runs off the UI thread.
                        Task.Run(() =>
                        {
                            _quoteService.SetIsFavourite(LanguageHelper.GetCurrentCulture(), quote.Id, 
                                quote.IsFavourite);
                            //My data quote so remove when unfavouriing
                            if (!quote.IsFavourite && _settings.RemoveOnUnfavourite) {
                                ((Activity)_context).RunOnUiThread(() =>
                                    {
                                        // The quote is found again by reference because the list
                                        // may have shifted or been replaced since the tap; an
                                        // index of -1 means it is gone, and nothing is removed.
                                        var index = _quotes.IndexOf(quote);
                                        if (index >= 0)
                                        {
                                            _quotes.RemoveAt(index);
                                            NotifyItemRemoved(index);
                                        }
                                    });
                            }

                            ((Activity)_context).RunOnUiThread(() =>
                            {
                                // Posted after the removal from the same thread, so the callback
                                // runs once the quote is already out of the list.
                                _settings.FavouritesClickCallback?.Invoke();
                            });
                        });
                    };
                    vh.EventsBound = true;
                }
                
                // Both branches set a drawable because a recycled holder may still show the other
                // state. Mutate lets the colour filter change only this drawable and not others
                // that share its state.
                if (model.IsFavourite)
                {
                    vh.FavouriteIconSelected.Mutate();
                    vh.FavouriteIconSelected.SetColorFilter(_favouriteSelectedColor, PorterDuff.Mode.SrcIn);
                    vh.FavouriteIcon.SetImageDrawable(vh.FavouriteIconSelected);
                }
                else
                {
                    vh.FavouriteIconUnselected.Mutate();
                    vh.FavouriteIconUnselected.SetColorFilter(_favouriteUnselectedColor, PorterDuff.Mode.SrcIn);
                    vh.FavouriteIcon.SetImageDrawable(vh.FavouriteIconUnselected);
                }
            }
            else if (holder.ItemViewType == (int)EDataListViewType.Header) //separator
            {
                var vh = holder as DataSeparatorViewHolder;
                vh.Title.Text = model.Date.ToString("MMMM yyyy");
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Separator
            if (viewType == (int)EDataListViewType.Header)
            {
                var itemView2 = LayoutInflater.From(parent.Context).Inflate(
                    Resource.Layout.View_DataSeparator, parent, false);
                return new DataSeparatorViewHolder(itemView2);
            }

            // Wisdom Quote
            if (_settings.CardType == EQuoteCardType.EDateCard)
            {
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CardView_QuoteLaunch, parent, false);

                var vh = new QuoteViewHolder(_context, itemView);
                return vh;
            }
            else if (_settings.CardType == EQuoteCardType.ENoDateCard)
            {//Simple - should only be for MyData
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CardView_QuoteSimple, parent, false);

                var vh = new QuoteViewHolder(_context, itemView);
                return vh;
            }

            // A CardType other than these two yields no holder.
            return null;
        }

        public void Update(List<QuoteModel> quotes)
        {
            // The click handler's removals then change this same list, which the caller also
            // holds.
            _quotes = quotes;
            NotifyDataSetChanged();
        }
    }
}
