/*
 * Binds a list of account-link view models to RecyclerView rows, one AccountLinkViewHolder per
 * row, and exposes the same items as swipe-to-delete entries through ISwipeableAdapter. The list
 * starts empty and is replaced as a whole by Update, which redraws every row; Reset redraws
 * without changing the data. Each row shows the other party's email, their name unless it contains
 * "unregistered" in any letter case, and a border that is green when approved and red otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Enum;
using DallaVik.Droid.UI.Adapters.MyData;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.Models.AccountLink;
using DallaVik.Droid.UI.ViewHolders.Appointments;

namespace DallaVik.Droid.UI.Adapters.ManageAccountLink
{
    public class ManageAccountLinkAdapter : RecyclerView.Adapter, ISwipeableAdapter
    {
        private readonly IDictionaryItemService _dictionary;
        private readonly Context _context;

        /// <summary>
        /// Starts empty so ItemCount is 0 until the first Update.
        /// </summary>
        private List<AccountLinkViewModel> _links = new List<AccountLinkViewModel>();

        public ManageAccountLinkAdapter(IDictionaryItemService dictionary, Context context)
        {
            _dictionary = dictionary;
            _context = context;
        }

        public override int ItemCount => _links.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var model = _links[position];

            // OnCreateViewHolder creates only AccountLinkViewHolder, so this cast matches every
            // holder it builds.
            var vh = holder as AccountLinkViewHolder;
            //Hide for unregistered users
            if (model.OtherPartyMemberName.ToLowerInvariant().Contains("unregistered"))
            {
                vh.Name.Visibility = ViewStates.Gone;
            }
            else
            {
                // Visibility is set in both branches because holders are recycled; a row reused
                // from an unregistered entry would otherwise keep its name hidden.
                vh.Name.Visibility = ViewStates.Visible;
                vh.Name.Text = model.OtherPartyMemberName;
            }
            vh.Email.Text = model.OtherPartyMemberEmail;

            // Any status other than Approved gets the red border.
            if (model.ApprovalStatus == EApprovalStatus.Approved)
            {
                var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.successGreen));
                vh.Border.SetBackgroundColor(colour);
            }
            else
            {
                var colour = new Color(ContextCompat.GetColor(_context, Resource.Color.failRed));
                vh.Border.SetBackgroundColor(colour);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.View_AccountLink, parent, false);

            var vh = new AccountLinkViewHolder(itemView, _context);
            return vh;
        }

        public void Reset()
        {
            NotifyDataSetChanged();
        }

        public List<ISwipeToDelete> GetModel()
        {
            // ToList builds a new list of the same objects, so callers can add or remove entries
            // without touching _links.
            return _links.ToList<ISwipeToDelete>();
        }

        public void Update(List<AccountLinkViewModel> model)
        {
            // Keeps the caller's list reference rather than copying it.
            _links = model;
            NotifyDataSetChanged();
        }
    }
}
