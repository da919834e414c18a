/*
 * Plays a mindfulness audio module from a file under the app's files directory. OnCreate reads the
 * module id from the intent and closes at once if it is missing. Otherwise it loads the module,
 * rewinds a saved position at or near the end, and prepares a MediaPlayer asynchronously. Once
 * prepared, the player seeks to the saved position, records the duration the first time, starts if
 * asked, and wires the seek bar. Play and pause swap the button look and start or stop a Handler
 * loop that refreshes the seek bar. OnPause saves the position, and OnDestroy stops and releases
 * the player.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content.Res;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AutoMapper;
using Com.Google.Android.Flexbox;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.Activities.Base;
using Unity;
using Object = Java.Lang.Object;

namespace DallaVik.Droid.UI.Activities.MindfulnessModules
{
    [Activity(
        Theme = "@style/AudioPlayerTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class AudioPlayerActivity : BaseFavouritableActivity<MindfulnessModuleModel, IMindfulnessModuleService>
    {
        /// <summary>
        /// Milliseconds between seek bar and timer refreshes while playing.
        /// </summary>
        private const int REFRESH_PROGRESS_RATE = 500;
        /// <summary>
        /// A Handler created without a Looper binds to the constructing thread, so delayed
        /// callbacks are posted back to that thread.
        /// </summary>
        readonly Handler mHandler = new Handler();
        private Drawable _playIcon;
        private Drawable _pauseIcon;
        private RelativeLayout _rlButton;
        private ImageView _ivButton;
        private MediaPlayer _mediaPlayer;
        private SeekBar _seekBar;
        private string _localPath;
        /// <summary>
        /// Set from the intent before preparation completes, so the Prepared handler can start
        /// playback straight away.
        /// </summary>
        private bool _isPlaying;
        private FlexboxLayout _contentTags;

        public AudioPlayerActivity()
        {
            EntityService = IoC.Container.Resolve<IMindfulnessModuleService>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.audio_player_layout);
            // -1 marks a missing id; the activity closes before the player or views are set up.
            var moduleId = Intent.GetIntExtra(EIntentExtra.MindfulnessModuleId.ToString(), -1);
            if (moduleId == -1)
            {
                Finish();
                return;
            }
            if (Intent.GetBooleanExtra(EIntentExtra.MindfulnessModulePlay.ToString(), false))
            {
                _isPlaying = true;
            }

            // Every later step reads ViewModel, so it must be loaded before the tags, file path
            // and player are built.
            ViewModel = EntityService.GetById(moduleId);
            // A saved position within 100 ms of the known end starts over, e.g. max 60000 with
            // saved 59950 gives 0, while saved 30000 is kept; a max of 0 (not yet known) also
            // resets to 0.
            ViewModel.AudioFileMeta.SeekPosition = ViewModel.AudioFileMeta.MaxPlayingPosition <= ViewModel.AudioFileMeta.SeekPosition + 100 ? 0 : ViewModel.AudioFileMeta.SeekPosition;
            
            SetupContentTags();

            _playIcon = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.play_button_circle_original, null);
            _pauseIcon = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.pause_button_circle_original, null);

            _seekBar = FindViewById<SeekBar>(Resource.Id.audio_seekbar);
            _rlButton = FindViewById<RelativeLayout>(Resource.Id.rl_button);
            _ivButton = FindViewById<ImageView>(Resource.Id.iv_button);
            // The play icon is shown until PlayAudio swaps it, which happens once preparation
            // finishes if autoplay was requested.
            _ivButton.SetImageDrawable(_playIcon);

            // The media id and file version both go into the file name, so each version of a
            // module maps to its own local file.
            var fileName = string.Format(Constants.ModuleNameFormatted, ViewModel.AudioFileMeta.MediaId, ViewModel.AudioFileMeta.AudioFileVersion);
            var directoryPath = string.Format(Constants.ModuleDocumentsPath, FilesDir);
            _localPath = Path.Combine(directoryPath, fileName);

            _mediaPlayer = new MediaPlayer();
            _mediaPlayer.SetDataSource(_localPath);
            // Preparation is asynchronous, so seeking, starting and seek bar setup all wait for
            // the Prepared event.
            _mediaPlayer.PrepareAsync();
            _mediaPlayer.Prepared += delegate
            {
                _mediaPlayer.SeekTo(ViewModel.AudioFileMeta.SeekPosition);
                // The duration is stored only while no maximum is known (0), which gives the
                // rewind check above a real end position on later opens.
                if (ViewModel.AudioFileMeta.MaxPlayingPosition == 0)
                {
                    EntityService.UpdateMaxPlayingPosition(ViewModel.Id, ViewModel.AudioFileMeta.MediaId, _mediaPlayer.Duration);
                }
                if (_isPlaying)
                {
                    PlayAudio();
                }
                // Reaching the end of the track closes the player screen.
                _mediaPlayer.Completion += delegate
                {
                    Finish();
                };

                // Seek bar units are the player's milliseconds, so progress values can be passed
                // straight to SeekTo.
                _seekBar.Max = _mediaPlayer.Duration;
                _seekBar.Progress = ViewModel.AudioFileMeta.SeekPosition;
                _seekBar.ProgressChanged += delegate(object sender, SeekBar.ProgressChangedEventArgs args)
                {
                    // Only drags by the user seek the player; progress set by UpdateSeekBar does
                    // not feed back into playback.
                    if (args.FromUser)
                    {
                        _mediaPlayer.SeekTo(args.Progress);
                    }
                };
            };
            // The views that SetupUI uses are looked up above, before base.OnCreate is called.
            base.OnCreate(savedInstanceState);

            // The analytics event is logged off the UI thread.
            Task.Run(() =>
            {
                LogAudioPlayAnalyticEvent();
            });
        }

        protected override void SetupUI()
        {
            FindViewById<TextView>(Resource.Id.tv_audio_player_title).Text = ViewModel.Title;
            FindViewById<TextView>(Resource.Id.tv_audio_player_description).Text = ViewModel.Description;
            _rlButton.Click += OnPlayButtonClicked;
            BindNavClose(Finish);
            BindFavouriteIcon();
        }

        private void SetupContentTags()
        {
            _contentTags = FindViewById<FlexboxLayout>(Resource.Id.ContentTags);
            if (ViewModel.ContentTags != null && ViewModel.ContentTags.Any())
            {
                var sidePadding = (int)Resources.GetDimension(Resource.Dimension.content_tags_side_padding);
                var topBottomPadding = (int)Resources.GetDimension(Resource.Dimension.content_tags_top_bottom_padding);
                foreach (var tag in ViewModel.ContentTags)
                {
                    var textView = new AppCompatTextView(this)
                    {
                        Text = tag.DisplayText.ToUpper(),
                        TextSize = 11f
                    };
                    textView.SetBackgroundResource(Resource.Drawable.ContentTagBackground);
                    textView.SetPadding(sidePadding, topBottomPadding, sidePadding, topBottomPadding);
                    _contentTags.AddView(textView);
                }
            }
            else
            {
                _contentTags.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Logs a "play_mindfulness" analytics event with the module title as item_name.
        /// </summary>
        private void LogAudioPlayAnalyticEvent()
        {
            var bundle = new Bundle();
            bundle.PutString("item_name", ViewModel.Title);
            FirebaseAnalyticsInstance.LogEvent("play_mindfulness", bundle);
        }

        void PauseAudio()
        {
            _isPlaying = false;
            _ivButton.SetImageDrawable(_playIcon);
            _rlButton.SetBackgroundResource(Resource.Drawable.ripple_button_audoplayer_play);
            _mediaPlayer.Pause();
            // Removes pending seek bar refreshes while paused.
            mHandler.RemoveCallbacks(UpdateSeekBar);
        }

        void PlayAudio()
        {
            _isPlaying = true;
            _ivButton.SetImageDrawable(_pauseIcon);
            _rlButton.SetBackgroundResource(Resource.Drawable.ripple_button_audoplayer_pause);
            _mediaPlayer.Start();
            // The first refresh comes 500 ms after playback starts.
            mHandler.PostDelayed(UpdateSeekBar, REFRESH_PROGRESS_RATE);
        }

        /// <summary>
        /// Each pass updates the progress and the elapsed-time label on the UI thread, then
        /// schedules the next pass, so the refresh repeats on its own.
        /// </summary>
        void UpdateSeekBar()
        {
            RunOnUiThread(() =>
            {
                // Errors while reading the player position are swallowed so that the refresh keeps
                // being rescheduled.
                try
                {
                    if (!IsFinishing)
                    {
                        _seekBar.Progress = _mediaPlayer.CurrentPosition;
                        FindViewById<TextView>(Resource.Id.tv_seekbarTextTimer).Text = StringFormatHelpers.FormatHoursMinutesFromMilliseconds(_mediaPlayer.CurrentPosition);
                    }
                }
                catch
                {

                }
               
                // Rescheduled after every pass, including passes that skipped the update.
                mHandler.PostDelayed(UpdateSeekBar, REFRESH_PROGRESS_RATE);
            });
        }

        protected override void OnPause()
        {
            // The current position is saved through the service before pausing on every OnPause,
            // even when playback was already paused.
            EntityService.UpdateCurrentPosition(ViewModel.Id, ViewModel.AudioFileMeta.MediaId,
                _mediaPlayer.CurrentPosition);
            if (_isPlaying)
            {
                PauseAudio();
            }

            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnDestroy()
        {
            // Null-conditional because OnCreate returns before creating the player when the module
            // id is missing.
            _mediaPlayer?.Stop();
            _mediaPlayer?.Release();
            
            base.OnDestroy();
        }

        /// <summary>
        /// The override has an empty body, so this activity takes no action in this hook.
        /// </summary>
        protected override void _setAnswersFavourite()
        {
           return;
        }

        /// <summary>
        /// Toggles between play and pause based on _isPlaying.
        /// </summary>
        void OnPlayButtonClicked(object sender, EventArgs e)
        {
            if (_isPlaying)
            {
                PauseAudio();
            }
            else
            {
                PlayAudio();
            }
        }
    }
}
