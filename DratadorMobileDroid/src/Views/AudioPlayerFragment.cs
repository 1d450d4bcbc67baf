/*
 * Plays an audio file from a path inside a dialog, with a play/pause toggle, a seek bar and labels
 * for elapsed and total time. OnCreateView prepares the MediaPlayer synchronously and starts
 * playback at once. It also starts a timer that copies the player's position to the seek bar and
 * label on the UI thread once a second. Completion toggles the button back, resets the display and
 * stops the timer, and OnDestroyView releases both the player and the timer. The path survives
 * recreation because OnSaveInstanceState saves it and OnCreateView reads it back when the field is
 * null.
 */
using Android.App;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Threading;

namespace Dratador.Mobile.Droid.Views
{
    public class AudioPlayerFragment : DialogFragment
    {
        Timer seekTimer;
        MediaPlayer player;
        ToggleButton playpause;
        SeekBar seekbar;
        TextView position;
        TextView duration;
        string _filePath;

        /// <summary>
        /// Android recreates fragments through the parameterless constructor, so FilePath is null
        /// until OnCreateView restores it from the saved state.
        /// </summary>
        public AudioPlayerFragment()
        {
            player = new MediaPlayer();
        }

        public AudioPlayerFragment(string FilePath) : this()
        {
            this.FilePath = FilePath;
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (FilePath == null)
            {
                FilePath = savedInstanceState?.GetString("filePath");
            }
            var rootView = inflater.Inflate(Resource.Layout.audio_player, container, false);
            position = rootView.FindViewById<TextView>(Resource.Id.txtPosition);
            duration = rootView.FindViewById<TextView>(Resource.Id.txtDuration);
            seekbar = rootView.FindViewById<SeekBar>(Resource.Id.seekBar);
            playpause = rootView.FindViewById<ToggleButton>(Resource.Id.btnPlayPause);

            // OnDestroyView sets the player to null, so a view created again needs a new instance.
            // Reset then puts either instance into the idle state that SetDataSource requires.
            if (player == null)
            {
                player = new MediaPlayer();
            }
            if (player != null)
            {
                player.Reset();
                player.SetDataSource(FilePath);
                // Prepare blocks until the file is ready, so Duration is valid on the next line.
                // Values are in milliseconds, for example 83000 is shown as 00:01:23.
                player.Prepare();
                seekbar.Max = player.Duration;
                seekbar.Progress = player.CurrentPosition;
                player.Completion += Player_Completion;
                var totalTime = TimeSpan.FromMilliseconds(player.Duration);
                string totalTimeText = totalTime.ToString("hh\\:mm\\:ss");
                duration.Text = totalTimeText;
                player.Start();
                // Flips the toggle to match the playback that has already started.
                playpause.Toggle();
                InitSeeker();
            }

            playpause.Click += (sender, args) =>
            {
                if (player.IsPlaying)
                {
                    player.Pause();
                }
                else
                {
                    player.Start();
                    InitSeeker();
                }
            };

            // FromUser filters out the timer's own progress updates, so only user drags move the
            // player.
            seekbar.ProgressChanged += (sender, args) =>
            {
                if (args.FromUser)
                {
                    player.SeekTo(args.Progress);
                }
            };

            return rootView;
        }

        void InitSeeker()
        {
            // At most one timer exists, and resuming after a pause keeps the running one. Only
            // AudioCompleted and OnDestroyView set it to null, after which the next Start creates
            // a new timer.
            if (seekTimer == null)
            {
                // Timer callbacks run on a thread-pool thread, so views are changed only inside
                // RunOnUiThread. A detached Activity or a released player makes a tick do nothing.
                // The first tick comes after 1000 ms, then one every 1000 ms.
                seekTimer = new Timer(state =>
                {
                    var activity = Activity;
                    if (activity == null)
                    {
                        return;
                    }
                    activity.RunOnUiThread(() =>
                    {
                        if (player == null)
                        {
                            return;
                        }
                        seekbar.Progress = player.CurrentPosition;
                        var currentTime = TimeSpan.FromMilliseconds(player.CurrentPosition);
                        string currentTimeText = currentTime.ToString("hh\\:mm\\:ss");
                        position.Text = currentTimeText;
                    });
                }, null, 1000, 1000);
            }
        }

        void Player_Completion(object sender, EventArgs e)
        {
            AudioCompleted();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Release frees the native player before the wrapper is disposed. Setting the field to
            // null makes any pending timer tick return early.
            player?.Release();
            player?.Dispose();
            player = null;
            seekTimer?.Dispose();
            seekTimer = null;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // OnCreateView reads the same "filePath" key when the fragment is recreated.
            outState.PutString("filePath", FilePath);
        }

        void AudioCompleted()
        {
            // Resets the display. The timer is set to null, so the next play click makes
            // InitSeeker create a new one.
            playpause.Toggle();
            seekbar.Progress = 0;
            position.Text = "00:00";
            seekTimer?.Dispose();
            seekTimer = null;
        }
    }
}
