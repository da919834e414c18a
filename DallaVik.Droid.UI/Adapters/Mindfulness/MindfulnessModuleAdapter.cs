/*
 * Binds a list of mindfulness module models to RecyclerView cards and runs each module's audio
 * download. Binding reads the audio metadata for the chosen voice. It shows either a play state
 * with listening progress or a download state with a percentage stored per adapter position. Click
 * handlers are attached once per view holder and find their module through the holder's current
 * layout position. A download runs on a background task and posts progress to the UI thread. It
 * writes the bytes under the app files directory, then clears the shared flags and progress.
 * UpdateModules replaces the list and lets DiffUtil dispatch the changes, matching items by Id.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.MindfulnessModules;
using DallaVik.Droid.UI.Adapters.Settings;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.ViewHolders;
using Plugin.Connectivity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using AndroidApp = Android.App.Application;
using DallaVik.Business.Constants;
using DallaVik.Droid.UI.Activities.Base;

namespace DallaVik.Droid.UI.Adapters.Mindfulness
{
    public class MindfulnessModuleAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Progress bar maximum for the percentage scale, used both while downloading and for
        /// downloaded audio that has no playing position yet.
        /// </summary>
        const int MAX_DOWNLOAD_VAL = 100;
        const int MIN_DOWNLOAD_VAL = 0;
        /// <summary>
        /// Number of progress events a download must raise before the UI gets updates: events 1
        /// through 50 are ignored and every later event posts a percentage.
        /// </summary>
        const int REFRESH_UI_COUNT = 50;

        /// <summary>
        /// Download percentage keyed by adapter position. The progress handler writes it, it is
        /// reset to 0 when a download ends, and binding reads 0 for a position with no entry.
        /// </summary>
        ConcurrentDictionary<int, int> DownloadProgresses = new ConcurrentDictionary<int, int>();
        IMindfulnessModuleService _mindfulnessModuleService;
        IDashboardEventHandler _dashboardEventHandler;
        Context _context;
        MindfulnessAdapterSettings _settings;

        /// <summary>
        /// Tag padding in pixels, converted once from dimension resources in the constructor so
        /// AddContentTags does not look it up for every tag.
        /// </summary>
        int _horizontalTagPadding;
        int _verticalTagPadding;

        Color _favouriteSelectedColor;
        Color _favouriteUnselectedColor;
        Color _textColor;
        Color _textColorDownloading;

        List<MindfulnessModuleModel> _modules;
        /// <summary>
        /// Optional callback given true when no module is downloading for the current voice and
        /// false otherwise; it is invoked when a download starts and when it ends.
        /// </summary>
        Action<bool> _disableToggle;
        /// <summary>
        /// Chooses which audio metadata GetAudioFileMeta returns; every state check in binding and
        /// downloading passes this value.
        /// </summary>
        bool _isMaleVoice;
        public override int ItemCount => _modules.Count;

        public MindfulnessModuleAdapter(Context context, IDashboardEventHandler dashboardEventHandler, IMindfulnessModuleService mindfulnessModuleService, List<MindfulnessModuleModel> modules, MindfulnessAdapterSettings settings, bool isMaleVoice, Action<bool> disableToggle = null)
        {
            _settings = settings;
            _dashboardEventHandler = dashboardEventHandler;
            _isMaleVoice = isMaleVoice;
            _mindfulnessModuleService = mindfulnessModuleService;
            _disableToggle = disableToggle;
            _modules = modules;
            _context = context;
            
            // Colors are resolved once through the application context, and each int from
            // ContextCompat.GetColor is wrapped in Color so it can feed SetColorFilter and
            // SetTextColor.
            _favouriteSelectedColor = new Color(ContextCompat.GetColor(AndroidApp.Context, Resource.Color.favourite_tint));
            _favouriteUnselectedColor = new Color(ContextCompat.GetColor(AndroidApp.Context, Resource.Color.dc_light_gray));
            _textColor = new Color(ContextCompat.GetColor(AndroidApp.Context, Resource.Color.dc_darkest_gray));
            _textColorDownloading = new Color(ContextCompat.GetColor(AndroidApp.Context, Resource.Color.dc_blue));
            _horizontalTagPadding = (int)_context.Resources.GetDimension(Resource.Dimension.dp_8);
            _verticalTagPadding = (int)_context.Resources.GetDimension(Resource.Dimension.dp_4);
        }

        /// <summary>
        /// A voice change alters the metadata that every row shows, so the whole list is rebound
        /// rather than single items.
        /// </summary>
        public void UpdateMaleVoice(bool isMaleVoice)
        {
            _isMaleVoice = isMaleVoice;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Reads each module's AudioFileMeta property rather than the voice-specific metadata; an
        /// empty list gives false.
        /// </summary>
        public bool IsAnyDownloading() => _modules.Any(a => a.AudioFileMeta.IsDownloading);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as MindfulnessModuleViewHolder;
            var module = _modules[position];
            // A position that has had no download since the adapter was created shows 0%.
            var progress = DownloadProgresses.ContainsKey(position) ? DownloadProgresses[position] : 0;

            vh.Title.Text = module.Title;
            vh.Detail.Text = module.Description;
            AddContentTags(vh, module);

            if (module.IsFavourite)
            {
                // Mutate gives this drawable its own state, so the tint set here does not spread
                // to other drawables loaded from the same resource.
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

            // Downloaded audio shows the duration, a play button and play icon; listening progress
            // appears only once a playing position has been saved.
            if (module.GetAudioFileMeta(_isMaleVoice).IsDownloaded)
            {
                vh.Length.SetTextColor(_textColor);
                vh.Length.Text = StringFormatHelpers.FormatHoursMinutesFromSeconds(module.GetAudioFileMeta(_isMaleVoice).FileDurationInSeconds);
                vh.ActionButton.SetBackgroundResource(Resource.Drawable.protocol_button_play);
                vh.Icon.SetImageDrawable(vh.PlayIcon);
                vh.Icon.Invalidate();

                // The bar uses the saved positions directly, so MaxPlayingPosition 600 with
                // SeekPosition 150 shows it a quarter full.
                if (module.GetAudioFileMeta(_isMaleVoice).MaxPlayingPosition != 0)
                {
                    vh.ProgressBar.ProgressDrawable = vh.ProgressDrawablePlay;
                    vh.ProgressBar.Invalidate();
                    vh.ProgressBar.Max = module.GetAudioFileMeta(_isMaleVoice).MaxPlayingPosition;
                    vh.ProgressBar.Progress = module.GetAudioFileMeta(_isMaleVoice).SeekPosition;
                    vh.ProgressBar.Invalidate();
                }
                else
                {
                    // Downloaded audio that has never been played gets an empty bar on the 0–100
                    // scale.
                    vh.ProgressBar.Max = MAX_DOWNLOAD_VAL;
                    vh.ProgressBar.Progress = 0;
                    vh.ProgressBar.Invalidate();
                }
            }
            else
            {
                // Not downloaded: download icon and button, with the bar on the percentage scale
                // whether or not a download is running.
                vh.Icon.SetImageDrawable(vh.DownloadIcon);
                vh.Icon.Invalidate();
                vh.ActionButton.SetBackgroundResource(Resource.Drawable.protocol_button_download);
                vh.ProgressBar.Max = MAX_DOWNLOAD_VAL;
                vh.ProgressBar.Invalidate();

                if (!module.GetAudioFileMeta(_isMaleVoice).IsDownloading)
                {
                    // Idle and not downloaded: the label shows the expected duration in the normal
                    // text color and the bar is empty.
                    vh.Length.Text = StringFormatHelpers.FormatHoursMinutesFromSeconds(module.GetAudioFileMeta(_isMaleVoice).FileDurationInSeconds);
                    vh.ProgressBar.Progress = 0;
                    vh.ProgressBar.Invalidate();
                    vh.Length.SetTextColor(_textColor);
                }
                else
                {
                    // While downloading, the bar switches to the download drawable and both bar
                    // and label show the stored percentage; for example, 37 gives a bar at 37 of
                    // 100 and the text "37%" in the downloading color.
                    vh.ProgressBar.ProgressDrawable = vh.ProgressDrawableDownload;
                    vh.ProgressBar.Invalidate();
                    vh.ProgressBar.Max = MAX_DOWNLOAD_VAL;
                    vh.ProgressBar.Progress = progress;
                    vh.ProgressBar.Invalidate();
                    vh.Length.Text = $"{progress}%";
                    vh.Length.SetTextColor(_textColorDownloading);
                }
            }

            // Holders are recycled, so handlers are attached only on the first bind. They read
            // vh.LayoutPosition at click time rather than capturing position, so a recycled holder
            // acts on the module it currently shows.
            if (!vh.EventsBound)
            {
                vh.EventsBound = true;
                vh.Container.Click += (sender, e) =>
                {
                    // A card tap opens the player only for downloaded audio and passes just the
                    // module id; the action button also adds the play extra.
                    if (_modules[vh.LayoutPosition].GetAudioFileMeta(_isMaleVoice).IsDownloaded)
                    {
                        var intent = new Intent(_context, typeof(AudioPlayerActivity));
                        intent.PutExtra(EIntentExtra.MindfulnessModuleId.ToString(), _modules[vh.LayoutPosition].Id);
                        _context.StartActivity(intent);
                    }
                };

                vh.FavouriteIcon.Click += (sender, e) =>
                {
                    // Flips the flag on the model and rebinds the row at once, then saves the flag
                    // on a background task so the tap does not wait for the service.
                    var mindfulnessModule = _modules[vh.LayoutPosition];
                    mindfulnessModule.IsFavourite = !mindfulnessModule.IsFavourite;
                    ((Android.App.Activity)_context).RunOnUiThread(() => { NotifyItemChanged(vh.LayoutPosition); });
                    Task.Run(() =>
                    {
                        _mindfulnessModuleService.SetIsFavourite(LanguageHelper.GetCurrentCulture(), mindfulnessModule.Id, mindfulnessModule.IsFavourite);

                        // Removal runs on the UI thread and looks up the module's index again
                        // because rows may have moved while the save ran; an index of -1 means the
                        // module is already gone and nothing is removed.
                        if (!mindfulnessModule.IsFavourite && _settings.RemoveOnUnfavourite)
                        {
                            ((Android.App.Activity)_context).RunOnUiThread(() =>
                            {
                                var index = _modules.IndexOf(mindfulnessModule);
                                if (index >= 0)
                                {
                                    _modules.RemoveAt(index);
                                    NotifyItemRemoved(index);
                                }
                            });
                        }

                        ((Android.App.Activity)_context).RunOnUiThread(() =>
                        {
                            // Runs on the UI thread after the save, and is queued after any
                            // removal above.
                            _settings.FavouritesClickCallback?.Invoke();
                        });
                    });                    
                };

                // Same current-position lookup as the other handlers, so the button follows the
                // module shown after recycling or moves.
                vh.ActionButton.Click += (sender, e) => { ActionButtonClick(vh.LayoutPosition); };
            } 
        }

        /// <summary>
        /// Rebuilds the tag row on every bind by clearing the old views first, which a recycled
        /// holder needs. It then adds one padded, upper-cased text view of size 11 for each tag.
        /// </summary>
        private void AddContentTags(MindfulnessModuleViewHolder vh, MindfulnessModuleModel mindfulnessModule)
        {
            vh.ContentTags.RemoveAllViews();
            foreach (var tag in mindfulnessModule.ContentTags)
            {
                var text = new Android.Support.V7.Widget.AppCompatTextView(_context)
                {
                    Text = tag.DisplayText.ToUpper(),
                    TextSize = 11
                };
                text.SetBackgroundResource(Resource.Drawable.contenttag_background_grey);
                text.SetPadding(_horizontalTagPadding, _verticalTagPadding, _horizontalTagPadding, _verticalTagPadding);
                vh.ContentTags.AddView(text);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;
            // Vertical uses the two-row cell; Large and any other value fall through to the
            // one-row cell.
            switch (_settings.CardType)
            {
                case EMindfulnessCardType.Vertical:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_mindfulness_module_content_2_row, parent, false);
                    break;
                case EMindfulnessCardType.Large:
                default:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_mindfulness_module_content_1_row, parent, false);
                    break;
            }
            return new MindfulnessModuleViewHolder(view, _context);
            
        }

        /// <summary>
        /// Plays downloaded audio, starts a download when online and none is running for this
        /// module, or shows the connection alert when offline. A tap during a running download does
        /// nothing.
        /// </summary>
        public void ActionButtonClick(int position)
        {
            var module = _modules[position];
            if (module.GetAudioFileMeta(_isMaleVoice).IsDownloaded)
            {
                Intent intent = new Intent(_context, typeof(AudioPlayerActivity));
                intent.PutExtra(EIntentExtra.MindfulnessModuleId.ToString(), module.Id);
                intent.PutExtra(EIntentExtra.MindfulnessModulePlay.ToString(), true);
                _context.StartActivity(intent);
            }
            else if (CrossConnectivity.Current.IsConnected)
            {
                // Both the model flag and the service are checked, so a download the service
                // already tracks for this module and media id is not started a second time.
                if(!module.GetAudioFileMeta(_isMaleVoice).IsDownloading && !_mindfulnessModuleService.IsDownloading(module.Id, module.GetAudioFileMeta(_isMaleVoice).MediaId))
                {
                    Task.Run(async () =>
                    {

                        // The flag is set before the toggle callback, so the callback receives
                        // false while this download runs.
                        module.GetAudioFileMeta(_isMaleVoice).IsDownloading = true;

                        _disableToggle?.Invoke(!_modules.Any(a => a.GetAudioFileMeta(_isMaleVoice).IsDownloading));

                        if (!DownloadProgresses.ContainsKey(position))
                        {
                            // Seeds 0% only when the position has no entry, so an existing value
                            // is kept.
                            DownloadProgresses.TryAdd(position, 0);
                        }

                        // Registers the download with the service; the matching call after
                        // completion passes false to clear it.
                        _mindfulnessModuleService.SetDownloading(
                            module.Id,
                            module.GetAudioFileMeta(_isMaleVoice).MediaId,
                            module.GetAudioFileMeta(_isMaleVoice).IsDownloading);

                        WebClient client = new WebClient();
                        // A null Proxy makes WebClient connect without a proxy.
                        client.Proxy = null;
                        var downloadProgressChangedCount = 0;
                        client.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs args) =>
                        {
                            downloadProgressChangedCount++;

                            // Each update computes BytesReceived divided by the Content-Length
                            // header, times 100; for example, 2,500,000 of 10,000,000 bytes gives
                            // 25, stored as the int 25.
                            if (downloadProgressChangedCount > REFRESH_UI_COUNT)
                            {
                                var length = ((WebClient)sender).ResponseHeaders["Content-Length"];
                                var percentage = (double)args.BytesReceived / double.Parse(length) * 100;
                                ((Android.App.Activity)_context).RunOnUiThread(() =>
                                {
                                    // The value is written on the UI thread before
                                    // NotifyItemChanged, so the rebind reads the new percentage.
                                    DownloadProgresses[position] = (int)percentage;
                                    NotifyItemChanged(position);
                                });
                            }
                        };
                        // Stays false unless both the download and the file write finish; any
                        // exception from either is caught and leaves it false.
                        var downloaded = false;
                        try
                        {
                            var content = await client.DownloadDataTaskAsync(module.GetAudioFileMeta(_isMaleVoice).AudioFileUrl);
                            var fileName = string.Format(Constants.ModuleNameFormatted, module.GetAudioFileMeta(_isMaleVoice).MediaId, module.GetAudioFileMeta(_isMaleVoice).AudioFileVersion);
                            // The folder path comes from a format constant applied to the app
                            // FilesDir and is created when it is missing.
                            var fileLoc = string.Format(Constants.ModuleDocumentsPath, AndroidApp.Context.FilesDir);
                            if (!Directory.Exists(fileLoc))
                            {
                                Directory.CreateDirectory(fileLoc);
                            }

                            var path = Path.Combine(fileLoc, fileName);
                            // FileMode.Create overwrites an existing file with the same media id
                            // and version name.
                            FileStream Stream = new FileStream(path, FileMode.Create);
                            await Stream.WriteAsync(content, 0, content.Length);
                            Stream.Close();
                            downloaded = true;
                        }
                        catch (Exception)
                        {
                            // A failed download leaves the module to be downloaded again
                        }

                        // Runs after success and after failure. It clears the downloading flag,
                        // resets this position's progress and unregisters with the service, so a
                        // failed module shows its download button again and can be retried.
                        module.GetAudioFileMeta(_isMaleVoice).IsDownloaded = downloaded;
                        module.GetAudioFileMeta(_isMaleVoice).IsDownloading = false;
                        DownloadProgresses[position] = 0;
                        _mindfulnessModuleService.SetDownloading(
                            module.Id,
                            module.GetAudioFileMeta(_isMaleVoice).MediaId,
                            module.GetAudioFileMeta(_isMaleVoice).IsDownloading);
                        ((Android.App.Activity)_context).RunOnUiThread(() =>
                        {
                            // Rebinds every row. A successful download asks the dashboard handler
                            // to refresh mindfulness data, and a failed one shows the error
                            // banner. The toggle callback then gets true only if no other module
                            // is still downloading.
                            NotifyDataSetChanged();
                            if (downloaded)
                            {
                                _dashboardEventHandler?.UpdateMindfulnessData();
                            }
                            else
                            {
                                ((BaseActivity)_context).ShowUnexpectedErrorBanner(Constants.ErrorBannerTimeout);
                            }
                            _disableToggle?.Invoke(!_modules.Any(a => a.GetAudioFileMeta(_isMaleVoice).IsDownloading));
                        });
                    });
                }
            }
            else
            {
                ((BaseActivity)_context).ShowInternetConnectionAlert();
            }
        }

        public void UpdateModules(List<MindfulnessModuleModel> modules)
        {
            // The diff is computed while the field still holds the old list; the field is replaced
            // before dispatch so rebinds triggered by the updates read the new list.
            var diffResult = DiffUtil.CalculateDiff(new MindfulnessCallback(_modules, modules));
            _modules = modules;
            diffResult.DispatchUpdatesTo(this);
        }

    }

    /// <summary>
    /// DiffUtil callback over the old and new module lists: items are matched by Id and their
    /// contents compared with the model's Equals.
    /// </summary>
    public class MindfulnessCallback : DiffUtil.Callback
    {

        private List<MindfulnessModuleModel> _oldModules;
        private List<MindfulnessModuleModel> _newModules;

        public override int NewListSize => _newModules.Count;

        public override int OldListSize => _oldModules.Count;

        public MindfulnessCallback(List<MindfulnessModuleModel> oldModules, List<MindfulnessModuleModel> newModules)
        {
            _oldModules = oldModules;
            _newModules = newModules;
        }

        /// <summary>
        /// DiffUtil calls this only for pairs already matched by AreItemsTheSame; a false result
        /// makes it rebind that row.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return _oldModules[oldItemPosition].Equals(_newModules[newItemPosition]);
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            // Matching by Id lets a module whose fields changed be updated in place instead of
            // being removed and inserted again.
            return _oldModules[oldItemPosition].Id == _newModules[newItemPosition].Id;
        }
    }
}
