/*
 * Shows one dictation's recording in a bottom sheet that plays the audio, shows its date, upload
 * status, display name, length and size, and lets the user discard the sheet or submit the
 * recording for upload. OnViewCreated fills the labels and then either toggles the player already
 * tied to currentPlayingFileName or calls PlayAudio, which downloads a missing file, prepares the
 * shared player field and fills the length and size labels. While audio plays, a
 * System.Timers.Timer moves the seek bar and shows the remaining time, and the screen is kept on.
 * ReleaseObject, called by Discard and OnDestroyView, frees the player and timer and clears the
 * keep-screen-on flag.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Provider;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Droid.Activities;
using FileAccess = System.IO.FileAccess;
using Path = System.IO.Path;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;


namespace Dratador.Mobile.Droid.Views.Dictations
{
    public class AudioPlayerBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        #region >> Class Fields  <<

        /// <summary>
        /// Name of the recording this sheet is playing; if it already equals the dictation's
        /// FileName when the view is created, the existing player is toggled instead of loading the
        /// file again.
        /// </summary>
        public string currentPlayingFileName;
        /// <summary>
        /// Playback player, reused across PrepareAudioPlayer calls and released only in
        /// ReleaseObject or after a failed prepare.
        /// </summary>
        MediaPlayer player;
        /// <summary>
        /// Short-lived player used only by GetDuration to read the length, released as soon as it
        /// is read.
        /// </summary>
        MediaPlayer mediaPlayer;
        DictationListViewFragment _dictationListViewFragment;
        DictationListViewModel _dictationListViewModel;
        TextView DictationAppointmentDate;
        TextView DictationAudioStatus;
        TextView DictationAudioFileName;
        TextView DictationAudioLength;
        TextView DictationAudioSize;
        TextView position;
        public SeekBar seekbar;
        Button DiscardButton;
        Button SubmitAudioButton;
        Context _context;
        Dictation _dictation;
        MainActivity _thisActivity;
        public ToggleButton playpause;
        /// <summary>
        /// Drives seek bar updates; null until playback first toggles and set back to null when
        /// audio completes or the sheet is released.
        /// </summary>
        public System.Timers.Timer seekTimer;
        /// <summary>
        /// Full local path of the audio, set by PlayAudio and read later by GetDuration and
        /// GetFileLength.
        /// </summary>
        string filePath;
        #endregion


        #region >> C'tor  <<
        /// <summary>
        /// Keeps the list fragment (for its adapter's upload handler), the view model (for
        /// connectivity, downloads and error reporting) and the dictation shown.
        /// </summary>
        public AudioPlayerBottomSheetDialogFragment(DictationListViewFragment dictationListViewFragment,Context context, DictationListViewModel viewModel, Dictation dictationItem)
        {
            _dictationListViewFragment = dictationListViewFragment;
            _context = context;
            _dictationListViewModel = viewModel;
            _dictation = dictationItem;
        }
        #endregion


        #region >> Override Methods <<

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.DictationAudioPlayerFragment, container, false);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            DiscardButton = view.FindViewById<Button>(Resource.Id.discard_button);
            DiscardButton.Click -= DiscardButton_Click;
            DiscardButton.Click += DiscardButton_Click;
            SubmitAudioButton = view.FindViewById<Button>(Resource.Id.submit_audio_button);
            SubmitAudioButton.Click -= SubmitAudioButton_Click;
            SubmitAudioButton.Click += SubmitAudioButton_Click;
            DictationAppointmentDate = view.FindViewById<TextView>(Resource.Id.DictationAppointmentDate);
            // The null check below decides visibility; a null date hides the label entirely
            // instead of leaving an empty gap.
            DictationAppointmentDate.Text = _dictation.DOS;
            if (_dictation.DOS != null)
            {
                DictationAppointmentDate.Text = _dictation.DOS;
                DictationAppointmentDate.Visibility = ViewStates.Visible;
            }
            else
            {
                DictationAppointmentDate.Text = string.Empty;
                DictationAppointmentDate.Visibility = ViewStates.Gone;
            }

            DictationAudioStatus = view.FindViewById<TextView>(Resource.Id.DictationAudioStatus);
            // A null upload flag is treated like false: the status reads Saved and Submit stays
            // visible, while only a true flag hides Submit.
            if (_dictation.UploadedToServer.HasValue)
            {
                if (_dictation.UploadedToServer.Value)
                {
                    DictationAudioStatus.Text = "Uploaded";
                    DictationAudioStatus.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));
                    SubmitAudioButton.Visibility = ViewStates.Gone;
                }
                else
                {
                    DictationAudioStatus.Text = "Saved";
                    DictationAudioStatus.SetTextColor(Android.Graphics.Color.ParseColor("#FF9546"));
                    SubmitAudioButton.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                DictationAudioStatus.Text = "Saved";
                DictationAudioStatus.SetTextColor(Android.Graphics.Color.ParseColor("#FF9546"));
                SubmitAudioButton.Visibility = ViewStates.Visible;
            }

            DictationAudioFileName = view.FindViewById<TextView>(Resource.Id.DictationAudioFileName);

            // With no attachment name and no display name, a name is built from the current tick
            // count; it is only shown on screen and is not stored on the dictation.
            if (!string.IsNullOrEmpty(_dictation.AttachmentName))
            {
                DictationAudioFileName.Text = _dictation.DisplayFileName;
            }
            else
            {
                if (string.IsNullOrEmpty(_dictation.DisplayFileName))
                {
                    DictationAudioFileName.Text = "DictationAttachment_" + System.DateTime.Now.Ticks.ToString();
                }
                else
                {
                    DictationAudioFileName.Text = _dictation.DisplayFileName;
                }
            }

            DictationAudioLength = view.FindViewById<TextView>(Resource.Id.DictationAudioLength);
            DictationAudioSize = view.FindViewById<TextView>(Resource.Id.DictationAudioSize);
            seekbar = view.FindViewById<SeekBar>(Resource.Id.SeekBar02);
            position = view.FindViewById<TextView>(Resource.Id.textView3);
            playpause = view.FindViewById<ToggleButton>(Resource.Id.playPause);
            // A matching name means audio for this dictation is already loaded, so playback is
            // toggled and the button flipped to match; otherwise the name is recorded and loading
            // starts.
            if (_dictation.FileName.Equals(currentPlayingFileName))
            {
                ToggleAudioPlay();
                playpause.Toggle();
            }
            else
            {
                currentPlayingFileName = _dictation.FileName;
                PlayAudio(_dictation);
            }
            // The sheet cannot be dismissed by tapping outside or pressing back, so it closes only
            // through Discard, Submit or teardown, each of which leads to ReleaseObject.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);

        }
        private void SubmitAudioButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Connectivity is checked on a background thread; when online the list adapter's
                // upload handler runs for this dictation and the sheet is dismissed, otherwise a
                // toast is posted to the UI thread.
                Task.Run(async () =>
                {
                    if (await _dictationListViewModel._connectionService.CheckOnline())
                    {
                        _dictationListViewFragment.dictationListCustomAdapter.DictationUplodedStatus_Click(sender, e, _dictation);
                        Dismiss();
                    }
                    else
                    {
                        _thisActivity.RunOnUiThread(() => { Android.Widget.Toast.MakeText(_thisActivity, "No Internet Available", ToastLength.Short).Show(); });
                    }
                });
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }
        }
        private void DiscardButton_Click(object sender, EventArgs e)
        {
            // Player and timer are freed before dismissing; OnDestroyView also calls
            // ReleaseObject, which does nothing more when the fields are already null.
            ReleaseObject();
            Dismiss();
        }
        /// <summary>
        /// Pauses or starts the player and sets the keep-screen-on flag to match, so the screen
        /// stays awake only while audio plays; the timer is then started or stopped to follow the
        /// new state.
        /// </summary>
        private void ToggleAudioPlay()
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

                    _thisActivity.RunOnUiThread(() => ToggleSeekerTimer());
                }
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// On the first call the timer is created and started, on its default interval of 100 ms;
        /// later calls start or stop it depending on whether the player is playing at that moment.
        /// </summary>
        private void ToggleSeekerTimer()
        {
            try
            {
                if (seekTimer == null)
                {
                    seekTimer = new System.Timers.Timer();
                    seekTimer.Start();
                    seekTimer.Elapsed += SeekTimer_Elapsed;
                }
                else
                {
                    if (player != null && player.IsPlaying)
                    {
                        seekTimer.Start();
                    }
                    else
                    {
                        seekTimer.Stop();
                    }
                }

            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }

        }
        /// <summary>
        /// Elapsed fires on a thread-pool thread, so views are updated on the UI thread. The label
        /// shows time remaining: duration 90000 ms and position 30000 ms give 60000 ms, shown as
        /// 00:01:00.
        /// </summary>
        private void SeekTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                ((Android.App.Activity)this.Context).RunOnUiThread(() =>
                {
                    if (player != null)
                    {
                        seekbar.Progress = player.CurrentPosition;
                        var currentDuration = TimeSpan.FromMilliseconds(player.Duration - player.CurrentPosition);
                        string s = currentDuration.ToString(@"hh\:mm\:ss");
                        position.Text = s;
                    }
                });
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }

        }
        /// <summary>
        /// Loads the file into the player synchronously and sizes the seek bar in milliseconds so
        /// Progress, CurrentPosition and SeekTo share one scale. Returns false after tearing down
        /// player and timer and showing a toast when the file cannot be prepared.
        /// </summary>
        bool PrepareAudioPlayer(string FilePath, bool IsExistingFile)
        {
            try
            {
                player = player ?? new MediaPlayer();

                // Reset returns a reused player to the idle state, which SetDataSource requires.
                player.Reset();
                player.SetDataSource(FilePath);

                player.Prepare();

                seekbar.Max = player.Duration;
                seekbar.Progress = player.CurrentPosition;

                // Each handler is removed before being added so repeated prepares leave exactly
                // one subscription per event.
                player.Completion -= Player_Completion;
                player.Completion += Player_Completion;
                playpause.Click -= Playpause_Click;
                playpause.Click += Playpause_Click;
                seekbar.ProgressChanged -= Seekbar_ProgressChanged;
                seekbar.ProgressChanged += Seekbar_ProgressChanged;



                // For a file being opened for playback, playback starts right away and the toggle
                // is shown checked.
                if (IsExistingFile)
                {
                    ToggleAudioPlay();
                    this._thisActivity.RunOnUiThread(() => { playpause.Checked = true; });
                }
            }
            catch (Exception ex)
            {
                seekTimer?.Stop();
                seekTimer?.Dispose();
                seekTimer = null;

                player?.Dispose();
                player = null;

                this._thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(this._thisActivity, "File format is not supported or could not play this file.", ToastLength.Long).Show();
                });

                _dictationListViewModel.PostException(ex);

                return false;
            }
            return true;
        }

        void Playpause_Click(object sender, EventArgs e)
        {
            ToggleAudioPlay();
        }

        /// <summary>
        /// Uses the cached copy in the dictation folder when present; otherwise it fetches the
        /// audio as base64 through the view model and writes the decoded bytes there, so later
        /// openings need no download. An empty result shows a toast and stops before any player is
        /// prepared.
        /// </summary>
        public async void PlayAudio(Dictation item)
        {
            try
            {
                string documentspath = FileAccessHelper.GetDictationFolderPath();
                filePath = Path.Combine(documentspath, item.FileName);

                if (!System.IO.File.Exists(filePath))
                {
                    string audioFileContent = await _dictationListViewModel.GetDictationAudioFile(item.FileName);

                    if (!string.IsNullOrEmpty(audioFileContent))
                    {
                        byte[] data = System.Convert.FromBase64String(audioFileContent);
                        System.IO.File.WriteAllBytes(filePath, data);
                    }
                    else
                    {
                        (_context as MainActivity).RunOnUiThread(() =>
                       {
                           Toast toaz4 = Toast.MakeText(this.Context, "File Not Found", ToastLength.Short);
                           toaz4.SetGravity(GravityFlags.Center, 0, 0);
                           toaz4.Show();
                           // This return leaves only the UI-thread callback; the return below is
                           // what ends PlayAudio.
                           return;
                       });
                        return;
                    }

                }

                // A failed prepare clears the current name so the next opening of this dictation
                // loads the file again instead of toggling a released player.
                if (!PrepareAudioPlayer(filePath, true))
                {
                    currentPlayingFileName = null;
                }

                GetDuration();
                GetFileLength(filePath);
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }
        }

        void Player_Completion(object sender, EventArgs e)
        {
            AudioCompleted();
        }
        /// <summary>
        /// Puts the controls back to the stopped state and disposes the timer; the next play
        /// creates a new one through ToggleSeekerTimer.
        /// </summary>
        void AudioCompleted()
        {
            try
            {
                playpause.Toggle();
                seekbar.Progress = 0;
                position.Text = "00:00";
                _thisActivity?.Window?.ClearFlags(WindowManagerFlags.KeepScreenOn);
                if (seekTimer != null)
                {
                    seekTimer.Stop();
                }
                seekTimer?.Dispose();
                seekTimer = null;
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }


        }
        void Seekbar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // Only user drags seek; the timer's own Progress updates report FromUser as false, so
            // they do not cause seeking.
            if (e.FromUser)
            {
                player.SeekTo(e.Progress);
            }
        }

        /// <summary>
        /// Stop, Release and null the player, and stop, dispose and null the timer, so a later play
        /// must prepare everything again. Clearing the name makes the next opening load the file
        /// fresh.
        /// </summary>
        private void ReleaseObject()
        {
            if (player != null)
            {
                player.Stop();
                player.Release();
                player = null;
            }
            if (seekTimer != null)
            {
                seekTimer.Stop();
                seekTimer.Dispose();
                seekTimer = null;
            }
            currentPlayingFileName = null;
            _thisActivity?.Window?.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// Reads the length with a separately created player and shows it as zero-padded minutes
        /// and seconds; MediaPlayer.Create returns null when it cannot open the file, and then the
        /// label is left unchanged.
        /// </summary>
        public void GetDuration()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    mediaPlayer = MediaPlayer.Create(Android.App.Application.Context,
                              Android.Net.Uri.Parse(filePath));
                    if (mediaPlayer != null)
                    {
                        int duration = mediaPlayer.Duration;
                        // Example: 125000 ms gives 125 s, 2 minutes and 5 seconds, shown as "02 :
                        // 05". Minutes are not wrapped into hours, so 75 minutes show as "75".
                        int mDuration = duration / 1000;
                        int mins = mDuration / 60;

                        string miniutes = mins.ToString();
                        if (miniutes.Length == 1)
                        {
                            miniutes = "0" + mins.ToString();
                        }

                        int sec = (mDuration - (60 * mins));
                        string secs = sec.ToString();
                        if (secs.Length == 1)
                        {
                            secs = "0" + sec.ToString();
                        }

                        DictationAudioLength.Text = miniutes + " : " + secs;
                        mediaPlayer.Release();
                        mediaPlayer = null;
                    }

                });
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows the file size on the UI thread. Existence is checked against the filePath field
        /// and the opened file is the parameter; PlayAudio passes the same path for both.
        /// </summary>
        public void GetFileLength(string audiofilePath)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    if (!System.IO.File.Exists(filePath))
                    {
                        // The download started here runs in the background and is not awaited
                        // before the file is opened below.
                        Task.Run(async () =>
                        {
                            string audioFileContent = await _dictationListViewModel.GetDictationAudioFile(_dictation.FileName);

                            if (!string.IsNullOrEmpty(audioFileContent))
                            {
                                byte[] data = System.Convert.FromBase64String(audioFileContent);
                                System.IO.File.WriteAllBytes(filePath, data);
                            }
                            else
                            {
                                (_context as MainActivity).RunOnUiThread(() =>
                                {
                                    Toast toaz4 = Toast.MakeText((Android.App.Activity)this.Context, "File Not Found", ToastLength.Short);
                                    toaz4.SetGravity(GravityFlags.Center, 0, 0);
                                    toaz4.Show();
                                    return;
                                });
                            }

                        });
                    }

                    using (System.IO.FileStream fileStream = System.IO.File.OpenRead(audiofilePath))
                    {
                        if (fileStream != null)
                        {
                            System.IO.BinaryReader reader = new System.IO.BinaryReader(fileStream);
                            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                            memoryStream.SetLength(fileStream.Length);
                            fileStream.Read(memoryStream.GetBuffer(), 0, (int)fileStream.Length);
                            // A zero-length file leaves the size label unchanged.
                            if (fileStream.Length > 0)
                            {
                                int readbytes = (int)fileStream.Length;
                                string size = ConvertBytesToKb(readbytes);
                                DictationAudioSize.Text = size;
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }

        }
        /// <summary>
        /// Divides by 1024 until the value drops below 1024 or the largest unit, TB, is reached,
        /// then formats with up to two decimals. Example: 1536 gives 1.5 and "1.5 KB"; 5000000
        /// gives 4882.8 and then 4.77, shown as "4.77 MB". Returns null if formatting throws.
        /// </summary>
        public string ConvertBytesToKb(int audiosize)
        {
            string finalSize = null;
            try
            {
                String[] sizes = { "B", "KB", "MB", "GB", "TB" };
                double len = Convert.ToDouble(audiosize);
                int order = 0;
                while (len >= 1024 && order < sizes.Length - 1)
                {
                    order++;
                    len = len / 1024;
                }

                finalSize = String.Format("{0:0.##} {1}", len, sizes[order]);

            }
            catch (Exception ex)
            {
                _dictationListViewModel.PostException(ex);
            }
            return finalSize;
        }
        /// <summary>
        /// Formats with up to two fraction digits using Java's DecimalFormat, dropping trailing
        /// zeros, so 2.0 becomes "2".
        /// </summary>
        public static string floatForm(double d)
        {
            return new Java.Text.DecimalFormat("#.##").Format(d);
        }

        /// <summary>
        /// Picks the largest unit not exceeding the size, from byte up to Eb, and formats the
        /// quotient with floatForm. Example: 2048 is at least Kb and below Mb, giving "2 Kb"; 1536
        /// gives "1.5 Kb".
        /// </summary>
        public static string bytesToHuman(long size)
        {
            long Kb = 1 * 1024;
            long Mb = Kb * 1024;
            long Gb = Mb * 1024;
            long Tb = Gb * 1024;
            long Pb = Tb * 1024;
            long Eb = Pb * 1024;

            if (size < Kb) return floatForm(size) + " byte";
            if (size >= Kb && size < Mb) return floatForm((double)size / Kb) + " Kb";
            if (size >= Mb && size < Gb) return floatForm((double)size / Mb) + " Mb";
            if (size >= Gb && size < Tb) return floatForm((double)size / Gb) + " Gb";
            if (size >= Tb && size < Pb) return floatForm((double)size / Tb) + " Tb";
            if (size >= Pb && size < Eb) return floatForm((double)size / Pb) + " Pb";
            if (size >= Eb) return floatForm((double)size / Eb) + " Eb";
            return "???";
        }
        /// <summary>
        /// Frees the player and timer whenever the sheet's view is torn down, including after
        /// Submit's Dismiss, which does not call ReleaseObject itself.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ReleaseObject();
        }
        #endregion
    }
}
