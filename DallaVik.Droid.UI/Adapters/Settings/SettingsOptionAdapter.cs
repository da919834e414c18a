/*
 * Lists settings options, each shown as an icon plus a title looked up in the dictionary service
 * by key. Tapping a row starts that option's Intent through
 * BaseActivity.StartActivityWithAnimation. The option list is fixed for the adapter's lifetime.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Enum;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Activities.MyData;
using DallaVik.Droid.UI.Activities.QOL;
using DallaVik.Droid.UI.Activities.Settings;
using DallaVik.Droid.UI.Models;
using DallaVik.Droid.UI.ViewHolders;

namespace DallaVik.Droid.UI.Adapters.Settings
{
    public class SettingsOptionAdapter : RecyclerView.Adapter
    {
        private readonly BaseActivity _context;
        private readonly IDictionaryItemService _dictionary;
        private List<SettingsOptionModel> _options;

        public SettingsOptionAdapter(BaseActivity context, IDictionaryItemService dictionary,
            List<SettingsOptionModel> settingsOptions)
        {
            _context = context;
            _dictionary = dictionary;
            _options = settingsOptions;
        }

        public override int ItemCount => _options.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as SettingsOptionViewHolder;
            var settingsOption = _options[position];
            // The title is a dictionary key resolved at bind time, not text for display.
            viewHolder.Text.Text = _dictionary.Get(settingsOption.TitleDictionaryKey);
            viewHolder.Icon.SetImageResource(settingsOption.IconResId);

            // The click handler is attached once per recycled holder. At click time it reads
            // LayoutPosition, so it starts the Intent of the row the holder currently shows.
            if (!viewHolder.EventsBound)
            {
                viewHolder.EventsBound = true;
                viewHolder.Container.Click += (sender, e) =>
                {
                    _context.StartActivityWithAnimation(_options[viewHolder.LayoutPosition].Intent);
                };
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(
                Resource.Layout.item_settings_option, parent, false);
            return new SettingsOptionViewHolder(itemView);
        }
    }
}
