/*
 * Lists dictation audio files through TelemedicineListCustomAdapter and plays a chosen file with a
 * single reused MediaPlayer, showing progress on a seek bar and the remaining time in a label.
 * PrepareAudioPlayer loads a path and wires the player, the play/pause toggle and the seek bar.
 * ToggleAudioPlay starts or pauses playback and keeps the screen on only while playing. A
 * System.Timers.Timer posts seek bar and label updates to the UI thread. Completion resets the
 * controls and drops the timer, and tearing down the view releases the player and timer;
 * exceptions are passed to the view model's PostException.
 */
using Dictation = Dratador.Mobile.Core.Model.DB.Dictation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Timers;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    public class TelemedicineAudioListViewFragment : Android.Support.V4.App.DialogFragment
    {
        private ListView telemedicineListView;
        public TelemedicineListCustomAdapter telemedicineListCustomAdapter;
        public int? DictationFileCounts = 0;
        public MainActivity _thisActivity;
        public AlertDialog DictationUploadProgressBar;
        public string currentPlayingFileName;
        /// <summary>
        /// Created lazily by PrepareAudioPlayer and reused for every file. It is set back to null
        /// after a failed prepare or on view teardown, so the next prepare builds a fresh one.
        /// </summary>
        MediaPlayer player;
        /// <summary>
        /// Icon switched between the play and pause images; every use checks it for null first.
        /// </summary>
        ImageView currentPlayButton;
        public RelativeLayout DicatationAudioPlayerLayout;
        public ToggleButton playpause;
        /// <summary>
        /// Created by ToggleSeekerTimer, then disposed and set to null on completion, prepare
        /// failure or teardown, so the next toggle creates a new timer.
        /// </summary>
        public System.Timers.Timer seekTimer;
        public SeekBar seekbar;
        public TextView position;
        TextView DictationListToolbarHeaderText;
        public string PreviousProviderSelectedItem;
        TelemedicinePastAppointmentFragment _telemedicinePastAppointmentFragment;
        TeleMedicineViewModel _teleMedicineViewModel;

        List<Dictation> _telemedicineDictationsAudioFiles;

        public TelemedicineAudioListViewFragment(TelemedicinePastAppointmentFragment telemedicinePastAppointmentFragment, TeleMedicineViewModel teleMedicineViewModel, List<Dictation> telemedicineDictationsAudioFiles)
        {
            _telemedicinePastAppointmentFragment = telemedicinePastAppointmentFragment;
            _teleMedicineViewModel = teleMedicineViewModel;
            _telemedicineDictationsAudioFiles = telemedicineDictationsAudioFiles;
            // The activity is taken from the past-appointment fragment and used for every
            // UI-thread post and window flag change, so it must be set before playback starts.
            this._thisActivity = telemedicinePastAppointmentFragment._thisActivity;
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The style is set in OnAttach because a DialogFragment's style has to be in place
            // before its dialog is created.
            SetStyle(StyleNormal, Resource.Style.AudioTranscriptionPlayerDialogTheme);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.TelemedicineMultipleAudioListViewFragment, container, false);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            telemedicineListView = view.FindViewById<ListView>(Resource.Id.AudioDictationListView);

            DicatationAudioPlayerLayout = view.FindViewById<RelativeLayout>(Resource.Id.DicatationAudioPlayerLayout);
            position = view.FindViewById<TextView>(Resource.Id.position);
            seekbar = view.FindViewById<SeekBar>(Resource.Id.seekbar);
            playpause = view.FindViewById<ToggleButton>(Resource.Id.playpause);
            BindTelemedicineAudioFileItems();
        }

        public void BindTelemedicineAudioFileItems()
        {
            try
            {
                // A new adapter is built on each call, and this fragment is passed to it so the
                // adapter can reach this fragment's members.
                telemedicineListCustomAdapter = new TelemedicineListCustomAdapter(_thisActivity, _telemedicineDictationsAudioFiles, _teleMedicineViewModel, this);
                telemedicineListView.Adapter = telemedicineListCustomAdapter;
                telemedicineListCustomAdapter.NotifyDataSetChanged();
                telemedicineListView.Invalidate();
            }
            catch (Exception Ex)
            {
                _teleMedicineViewModel.PostException(Ex);
            }
        }

        /// <summary>
        /// Creates but does not show a non-cancelable dialog with the syncing layout and stores it
        /// in DictationUploadProgressBar; showing and dismissing it is left to the caller.
        /// </summary>
        public void LoadProgressBar()
        {
            _thisActivity.RunOnUiThread(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetCancelable(false);
                builder.SetView(Resource.Layout.ProgressView_Syncing);
                DictationUploadProgressBar = builder.Create();
            });
        }

        /// <summary>
        /// Does nothing when no player has been prepared. The keep-screen-on flag is cleared on
        /// pause and added before Start. The icon and timer are updated after the state change so
        /// IsPlaying already reflects the new state.
        /// </summary>
        void ToggleAudioPlay()
        {
            try
            {
                if (player != null)
                {
                    if (player.IsPlaying)
                    {
                        player.Pause();
                        _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    }
                    else
                    {
                        _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                        player.Start();
                    }
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (currentPlayButton != null)
                        {
                            currentPlayButton.SetImageResource(player.IsPlaying ? Resource.Drawable.PauseSoundIcon : Resource.Drawable.PlaySoundIcon);
                        }
                        ToggleSeekerTimer();
                    });
                }
            }
            catch (Exception Ex)
            {
                _teleMedicineViewModel.PostException(Ex);
            }
        }
        /// <summary>
        /// The first call creates the timer with its default interval and starts it whatever the
        /// player state is. Later calls start it only while the player is playing and stop it
        /// otherwise.
        /// </summary>
        void ToggleSeekerTimer()
        {
            try
            {
                if (seekTimer == null)
                {
                    seekTimer = new Timer();
                    seekTimer.Start();
                    seekTimer.Elapsed += SeekTimer_Elapsed;
                }
                else
                {
                    if (player != null && player.IsPlaying)
                        seekTimer.Start();
                    else
                        seekTimer.Stop();
                }
            }
            catch (Exception Ex)
            {
                _teleMedicineViewModel.PostException(Ex);
            }
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the view updates are posted to the UI thread.
        /// </summary>
        private void SeekTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    if (player != null)
                    {
                        seekbar.Progress = player.CurrentPosition;
                        // Shows the remaining time, not the elapsed time: a duration of 125000 ms
                        // at position 5000 ms gives 120000 ms, which is shown as "00:02:00".
                        TimeSpan time = TimeSpan.FromMilliseconds(player.Duration - player.CurrentPosition);
                        string duration1 = time.ToString(@"hh\:mm\:ss");
                        position.Text = duration1;
                    }
                });
            }
            catch (Exception Ex)
            {
                _teleMedicineViewModel.PostException(Ex);
            }
        }

        public bool PrepareAudioPlayer(string FilePath, bool IsExistingFile)
        {
            try
            {
                if (player == null)
                {
                    player = new MediaPlayer();
                }
                // Reset returns a reused player to the idle state, which SetDataSource requires;
                // Prepare then loads the file synchronously on the calling thread.
                player.Reset();

                player.SetDataSource(FilePath);
                player.Prepare();
                // The seek bar's range is set in milliseconds, so its progress can be passed
                // straight to SeekTo and set from CurrentPosition.
                seekbar.Max = player.Duration;
                seekbar.Progress = player.CurrentPosition;
                // Each handler is removed before it is added, so calling prepare again for another
                // file leaves exactly one subscription per event.
                player.Completion -= Player_Completion;
                player.Completion += Player_Completion;
                playpause.Click -= Playpause_Click;
                playpause.Click += Playpause_Click;
                seekbar.ProgressChanged -= Seekbar_ProgressChanged;
                seekbar.ProgressChanged += Seekbar_ProgressChanged;

                // For an existing file, playback starts at once and the toggle is shown as
                // checked; otherwise the player is only loaded and the layout shown.
                if (IsExistingFile)
                {
                    ToggleAudioPlay();
                    _thisActivity.RunOnUiThread(() =>
                    {
                        playpause.Checked = true;
                        currentPlayButton?.SetImageResource(Resource.Drawable.PauseSoundIcon);
                    });
                }
                DicatationAudioPlayerLayout.Visibility = ViewStates.Visible;
            }
            catch (Exception Ex)
            {
                // On failure the player layout is hidden and the timer and player are disposed and
                // set to null, so a later call starts from a clean state; false tells the caller
                // nothing will play.
                DicatationAudioPlayerLayout.Visibility = ViewStates.Gone;
                seekTimer?.Stop();
                seekTimer?.Dispose();
                seekTimer = null;
                player?.Dispose();
                player = null;
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(_thisActivity, "File format is not supported or could not play this file.", ToastLength.Long).Show();
                });
                _teleMedicineViewModel.PostException(Ex);
                return false;
            }
            return true;
        }

        private void Playpause_Click(object sender, EventArgs e)
        {
            ToggleAudioPlay();
        }

        private void Player_Completion(object sender, EventArgs e)
        {
            AudioCompleted();
        }
        void AudioCompleted()
        {
            try
            {
                // Toggle flips the play/pause button back from its playing state. The timer is
                // disposed and set to null, so the next ToggleSeekerTimer call creates a new one.
                playpause.Toggle();
                seekbar.Progress = 0;
                position.Text = "00:00";
                if (seekTimer != null)
                {
                    seekTimer.Stop();
                }
                seekTimer?.Dispose();
                seekTimer = null;
                if (_thisActivity != null)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        currentPlayButton?.SetImageResource(Resource.Drawable.PlaySoundIcon);
                        _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    });
                }
            }
            catch (Exception Ex)
            {
                _teleMedicineViewModel.PostException(Ex);
            }
        }

        private void Seekbar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // Only drags by the user seek the player; progress set by the timer reports FromUser
            // as false, so those updates do not seek the player again.
            if (e.FromUser)
            {
                player.SeekTo(e.Progress);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _thisActivity.RunOnUiThread(() =>
            {
                ReleaseObject();
            });
        }
        /// <summary>
        /// Stops the timer before releasing the player and clears the keep-screen-on flag. It also
        /// resets Common.IsPdfDocumentLoaded, which is shared state outside this fragment.
        /// </summary>
        void ReleaseObject()
        {
            Common.IsPdfDocumentLoaded = false;
            seekTimer?.Stop();
            seekTimer?.Dispose();
            seekTimer = null;
            player?.Release();
            player = null;
            _thisActivity?.Window?.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }


    }
    
}
