/*
 * Shows saved telemedicine dictations as list rows and opens a bottom-sheet player for a row's
 * audio, which can be uploaded again from the list. TelemedicineListCustomAdapter builds each row
 * from a Dictation and wires its play button to PlayPauseButton_Click. That handler checks
 * connectivity for uploaded items, then shows a TelemedicineAudioPlayerDialogFragment for the
 * item. The dialog downloads the audio into the dictation folder when no local copy exists,
 * prepares a MediaPlayer, and drives a seek bar and remaining-time label from a timer.
 * DictationUplodedStatus_Click base64-encodes photos and audio and passes them to the view model's
 * SaveDictation behind a progress bar.
 */
using Dictation = Dratador.Mobile.Core.Model.DB.Dictation;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;
using System.IO;
using Android.Graphics;
using Android.Media;
using Android.App;
using Dratador.Mobile.Core.Model;
using System.Threading.Tasks;
using Android.Text;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    /// <summary>
    /// Adapter backing the telemedicine audio list, with one row per Dictation. It shares the view
    /// model and the list fragment with every dialog it opens.
    /// </summary>
    public class TelemedicineListCustomAdapter : BaseAdapter
    {
        /// <summary>
        /// Source list, which may be null; Count then reports 0 rows and GetView is never asked for
        /// a position.
        /// </summary>
        List<Dictation> _telemedicineaudioList;
        readonly LayoutInflater inflater;
        /// <summary>
        /// Used for the connectivity check, audio download, upload and exception reporting, and
        /// handed on to each player dialog.
        /// </summary>
        public TeleMedicineViewModel _teleMedicineViewModel;
        private Context _context;
        /// <summary>
        /// Supplies the hosting activity, the upload progress bar, audio preparation and the list
        /// rebind after an upload.
        /// </summary>
        private TelemedicineAudioListViewFragment _telemedicineAudioListViewFragment;
        public TelemedicineListCustomAdapter(Context context, List<Dictation> _telemedicineDictationsAudioFiles, TeleMedicineViewModel teleMedicineViewModel, TelemedicineAudioListViewFragment telemedicineAudioListViewFragment)
        {
            // Obtained from the "layout_inflater" system service of the given context, and reused
            // for every row.
            inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
            this._telemedicineaudioList = _telemedicineDictationsAudioFiles;
            this._teleMedicineViewModel = teleMedicineViewModel;
            this._context = context;
            this._telemedicineAudioListViewFragment = telemedicineAudioListViewFragment;
        }
        public override int Count
        {
            get
            {
                if (_telemedicineaudioList != null)
                    return _telemedicineaudioList.Count();
                return 0;
            }
        }

        /// <summary>
        /// Row ids are just positions, so an id is only stable while the list order stays the same.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The position is boxed into a Java object, not the Dictation. Callers needing the item
        /// must index the list themselves.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        /// <summary>
        /// Every call inflates a fresh row from the layout, so the convertView passed in is not
        /// reused. Handlers attached here therefore belong only to the new row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Dictation telemedicineaudioItem = _telemedicineaudioList[position];
            convertView = inflater.Inflate(Resource.Layout.fragment_telemedicine_audio_list_item, null);
            if (telemedicineaudioItem != null)
            {
                TextView tvAppointmentDOS = convertView.FindViewById<TextView>(Resource.Id.tvAppointmentDOS);
                ImageView tvAppointmentStatus = convertView.FindViewById<ImageView>(Resource.Id.tvAppointmentStatus);
                TextView tvAppointmentName = convertView.FindViewById<TextView>(Resource.Id.tvAppointmentName);
                TextView tvDoctor = convertView.FindViewById<TextView>(Resource.Id.tvDoctor);
                ImageView PlayPauseButton = convertView.FindViewById<ImageView>(Resource.Id.ivPlaypauseButton);
                TextView CurrentStatusTextView = convertView.FindViewById<TextView>(Resource.Id.tvAppointmentStatusText);
                PlayPauseButton.Click -= (object sender, EventArgs e) => PlayPauseButton_Click(sender, e, telemedicineaudioItem);
                // Each row's lambda captures its own Dictation, so a tap opens the player for that
                // row's item.
                PlayPauseButton.Click += (object sender, EventArgs e) => PlayPauseButton_Click(sender, e, telemedicineaudioItem);

                // A null date hides the date view completely (Gone), so the row collapses instead
                // of leaving a blank line.
                if (telemedicineaudioItem.DOS != null)
                {
                    tvAppointmentDOS.Text = telemedicineaudioItem.DOS;
                    tvAppointmentDOS.Visibility = ViewStates.Visible;
                }
                else
                {
                    tvAppointmentDOS.Text = string.Empty;
                    tvAppointmentDOS.Visibility = ViewStates.Gone;
                }

                // A null UploadedToServer counts as not uploaded, so such rows show the Saved
                // icon, text and colour.
                if (telemedicineaudioItem.UploadedToServer.HasValue == true && telemedicineaudioItem.UploadedToServer.Value == true)
                {
                    tvAppointmentStatus.SetImageResource(Resource.Drawable.TelemedicineUploaded);
                    CurrentStatusTextView.Text = "Uploaded";
                    CurrentStatusTextView.SetTextColor(Color.ParseColor("#6CDB97"));
                }
                else
                {
                    tvAppointmentStatus.SetImageResource(Resource.Drawable.TelemedicineSaved);
                    CurrentStatusTextView.Text = "Saved";
                    CurrentStatusTextView.SetTextColor(Color.ParseColor("#FF9546"));
                }

                // With an attachment name the row shows DisplayFileName and keeps its play button.
                // Without one, the play button is hidden below.
                if (!string.IsNullOrEmpty(telemedicineaudioItem.AttachmentName))
                {
                    tvAppointmentName.Text = telemedicineaudioItem.DisplayFileName;
                }
                else
                {
                    if (string.IsNullOrEmpty(telemedicineaudioItem.DisplayFileName))
                    {
                        // Fallback label built from the current clock ticks. It differs each time
                        // the row is rendered and matches nothing stored on the item.
                        tvAppointmentName.Text = "DictationAttachment_" + DateTime.Now.Ticks.ToString();
                    }
                    else
                    {
                        tvAppointmentName.Text = telemedicineaudioItem.DisplayFileName;
                    }
                    // Invisible rather than Gone, so the button keeps its space and rows stay
                    // aligned.
                    PlayPauseButton.Visibility = ViewStates.Invisible;
                }

                if (!string.IsNullOrEmpty(telemedicineaudioItem.AppointmentProvider))
                {
                    tvDoctor.Text = telemedicineaudioItem.AppointmentProvider;
                }
                else
                {
                    tvDoctor.Text = string.Empty;
                }

            }

            return convertView;
        }

        /// <summary>
        /// Runs on a worker thread. Uploaded items need an online check because the dialog may have
        /// to fetch their audio from the server. Items not yet uploaded open the dialog directly.
        /// </summary>
        private void PlayPauseButton_Click(object sender, EventArgs e, Dictation telemedicineItem)
        {
            try
            {
                Task.Run(async () =>
                {
                    // On a Nullable<bool>, the != null check is a HasValue test. A null status
                    // takes the else branch, with no connectivity check.
                    if (telemedicineItem.UploadedToServer != null && telemedicineItem.UploadedToServer.Value == true)
                    {
                        Boolean isOnline = await _teleMedicineViewModel._connectionService.CheckOnline();
                        if (isOnline)
                        {
                            // The dialog is shown through the list fragment's activity's support
                            // fragment manager, under a fixed tag.
                            Android.Support.V4.App.FragmentManager fragmentManager = _telemedicineAudioListViewFragment._thisActivity.SupportFragmentManager;
                            TelemedicineAudioPlayerDialogFragment telemedicineAudioPlayerDialogFragment = new TelemedicineAudioPlayerDialogFragment(_telemedicineAudioListViewFragment, _context, _teleMedicineViewModel, telemedicineItem);

                            // Not cancelable, so back presses do not close the sheet. The shown
                            // code closes it only through its Discard button, which releases the
                            // player first.
                            telemedicineAudioPlayerDialogFragment.Cancelable = false;
                            telemedicineAudioPlayerDialogFragment.Show(fragmentManager, "telemedicine_audio_bottom_fragement");
                        }
                        else
                        {
                            // Toasts must be raised on the UI thread, so the offline message is
                            // posted through the activity.
                            _telemedicineAudioListViewFragment._thisActivity.RunOnUiThread(() =>
                            {
                                Toast.MakeText(_context, "No internet connection", ToastLength.Long).Show();
                            });
                        }
                    }
                    else
                    {
                        Android.Support.V4.App.FragmentManager fragmentManager = _telemedicineAudioListViewFragment._thisActivity.SupportFragmentManager;
                        TelemedicineAudioPlayerDialogFragment telemedicineAudioPlayerDialogFragment = new TelemedicineAudioPlayerDialogFragment(_telemedicineAudioListViewFragment, _context, _teleMedicineViewModel, telemedicineItem);

                        telemedicineAudioPlayerDialogFragment.Cancelable = false;
                        telemedicineAudioPlayerDialogFragment.Show(fragmentManager, "telemedicine_audio_bottom_fragement");
                    }
                }).ContinueWith(t => _teleMedicineViewModel.PostException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Finds the item's audio in the dictation folder, downloads and writes it when absent,
        /// then asks the list fragment to prepare and start it. The "File Not Found" toast runs
        /// through _context, so _context must be a MainActivity.
        /// </summary>
        public async void PlayAudio(Dictation item)
        {
            try
            {
                string filePath = System.IO.Path.Combine(FileAccessHelper.GetDictationFolderPath(), item.FileName);
                if (!File.Exists(filePath))
                {
                    // The server returns the audio as a base64 string; an empty result is treated
                    // as not found.
                    var dictationItemInBase64 = await _teleMedicineViewModel.GetDictationAudioFile(item.FileName);
                    if (!string.IsNullOrEmpty(dictationItemInBase64))
                    {
                        var bytes = Convert.FromBase64String(dictationItemInBase64);
                        File.WriteAllBytes(filePath, bytes);
                    }
                    else
                    {
                        (_context as MainActivity).RunOnUiThread(() =>
                        {
                            Toast toast = Toast.MakeText(_context, "File Not Found", ToastLength.Short);
                            toast.SetGravity(GravityFlags.Center, 0, 0);
                            toast.Show();
                        });
                    }
                }
                // Playback is prepared even when the download returned nothing. On failure the
                // fragment's current file name is cleared.
                if (!_telemedicineAudioListViewFragment.PrepareAudioPlayer(filePath, true))
                {
                    _telemedicineAudioListViewFragment.currentPlayingFileName = null;
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Uploads a dictation and its photos. It shows the fragment's progress bar, builds
        /// attachments and audio data on a worker thread, and calls SaveDictation. The bar is then
        /// dismissed and the list rebound, on success, on the no-files path and on failure.
        /// </summary>
        public void DictationUplodedStatus_Click(object sender, EventArgs e, Dictation dictationItem)
        {
            try
            {
                // The progress bar is created lazily on first use, so it exists before the
                // UI-thread Show below.
                if (_telemedicineAudioListViewFragment.DictationUploadProgressBar == null)
                {
                    _telemedicineAudioListViewFragment.LoadProgressBar();
                }
                ((Activity)_context).RunOnUiThread(() =>
                {
                    _telemedicineAudioListViewFragment.DictationUploadProgressBar.Show();
                });
                Task.Run(async () =>
                {
                    List<Attachment> attachments = new List<Attachment>();
                    // PhotoNameList is a comma-separated list of file names in the manual
                    // dictation folder. For example, "a.jpg,b.jpg" yields two lookups.
                    if (!string.IsNullOrEmpty(dictationItem.PhotoNameList))
                    {
                        var photoNames = dictationItem.PhotoNameList.Split(',');
                        foreach (var photoName in photoNames)
                        {
                            var filePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), photoName);
                            // Missing photo files are skipped without any message, so the upload
                            // goes ahead with whatever photos exist.
                            if (File.Exists(filePath))
                            {
                                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                                {
                                    using (BinaryReader br = new BinaryReader(fs))
                                    {
                                        // Zero-length photos are skipped. A read error on one
                                        // photo is posted and the loop continues with the next.
                                        if (fs.Length > 0)
                                        {
                                            try
                                            {
                                                var bytes = br.ReadBytes((Int32)fs.Length);
                                                string filetype = Convert.ToBase64String(bytes);
                                                // Every photo is labelled image/jpeg whatever its
                                                // extension. Content holds the base64 of the whole
                                                // file.
                                                Attachment attachment = new Attachment() { Content = filetype, Name = photoName, AttachmentType = "image/jpeg" };
                                                attachments.Add(attachment);
                                            }
                                            catch (Exception ex)
                                            {
                                                _teleMedicineViewModel.PostException(ex);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    var fileName = string.Empty;
                    var fileNameWithPath = string.Empty;
                    string fileData = string.Empty;
                    if (!string.IsNullOrEmpty(dictationItem.FileName))
                    {
                        // The audio is read from Constants.DictationAudioFilePath, not from the
                        // folder PlayAudio downloads into. A file present in only one of them is
                        // found by only that path.
                        fileNameWithPath = System.IO.Path.Combine(Constants.DictationAudioFilePath, dictationItem.FileName);
                        if (File.Exists(fileNameWithPath))
                        {
                            using (FileStream fs = new FileStream(fileNameWithPath, FileMode.Open, FileAccess.Read))
                            {
                                byte[] bytes = new byte[fs.Length];
                                fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
                                // fileData stays empty when there is no file name or no file at
                                // that path. That empty value feeds the no-content check below.
                                fileData = Convert.ToBase64String(bytes);
                            }
                        }
                    }
                    // Upload needs at least one photo or the audio. With neither, the user is
                    // alerted, the bar is dismissed and nothing is sent.
                    if (attachments.Count == 0 && string.IsNullOrEmpty(fileData))
                    {
                        await Mvx.IoCProvider.Resolve<Core.Contracts.Services.IDialogService>().ShowAlertAsync("File does not exists. It might be deleted or corrupted.", "", "OK");
                        ((Activity)_context).RunOnUiThread(() =>
                        {
                            if (_telemedicineAudioListViewFragment.DictationUploadProgressBar != null && _telemedicineAudioListViewFragment.DictationUploadProgressBar.IsShowing)
                            {
                                _telemedicineAudioListViewFragment.DictationUploadProgressBar.Dismiss();
                            }
                        });
                        return;
                    }
                    // Reading .Value throws when DictationTypeId is null. That faults the task, so
                    // the continuation below posts the error and dismisses the bar.
                    _teleMedicineViewModel.DictationTypeId = dictationItem.DictationTypeId.Value;
                    // The audio may be empty here if only photos were found. The path and file
                    // name are passed on regardless.
                    await _teleMedicineViewModel.SaveDictation(fileData, dictationItem.StatusId, fileNameWithPath, dictationItem.FileName, attachments);
                    ((Activity)_context).RunOnUiThread(() =>
                    {
                        if (_telemedicineAudioListViewFragment.DictationUploadProgressBar != null && _telemedicineAudioListViewFragment.DictationUploadProgressBar.IsShowing)
                        {
                            _telemedicineAudioListViewFragment.DictationUploadProgressBar.Dismiss();
                        }
                        // Rebinding the list refreshes the rows, so an upload reflected in the
                        // data can change the row's status.
                        _telemedicineAudioListViewFragment.BindTelemedicineAudioFileItems();
                    });
                }).ContinueWith(t =>
                {
                    _teleMedicineViewModel.PostException(t.Exception);
                    ((Activity)_context).RunOnUiThread(() =>
                    {
                        if (_telemedicineAudioListViewFragment.DictationUploadProgressBar != null && _telemedicineAudioListViewFragment.DictationUploadProgressBar.IsShowing)
                        {
                            _telemedicineAudioListViewFragment.DictationUploadProgressBar.Dismiss();
                        }
                    });
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }
    }

    /// <summary>
    /// Bottom sheet that plays one Dictation. It shows the item's date, status, name, length and
    /// size, and a seek bar with remaining time. Playback is released when Discard is tapped or the
    /// view is destroyed.
    /// </summary>
    public class TelemedicineAudioPlayerDialogFragment : Android.Support.Design.Widget.BottomSheetDialogFragment
    {
        /// <summary>
        /// Starts null on each new instance. Unless a caller sets it before the view is created,
        /// the first OnViewCreated takes the PlayAudio branch.
        /// </summary>
        public string currentPlayingFileName;
        /// <summary>
        /// Playback player, reused across PrepareAudioPlayer calls and released in ReleaseObject.
        /// </summary>
        private MediaPlayer player;
        /// <summary>
        /// Short-lived player used only by GetDuration to read the length, then released at once.
        /// </summary>
        private MediaPlayer mediaPlayer;
        private TelemedicineAudioListViewFragment _telemedicineAudioListViewFragment;
        private TeleMedicineViewModel _teleMedicineViewModel;
        private TextView DictationAppointmentDate;
        private TextView DictationAudioStatus;
        private TextView DictationAudioFileName;
        private TextView DictationAudioLength;
        private TextView DictationAudioSize;
        private TextView position;
        /// <summary>
        /// Measured in milliseconds: its Max is the player's Duration, and its Progress is the
        /// player's position.
        /// </summary>
        public SeekBar seekbar;

        public ToggleButton playpause;
        private Button DiscardButton;
        private Button SubmitAudioButton;
        private Context _context;
        private Dictation _telemedicineitem;
        private MainActivity _thisActivity;
        /// <summary>
        /// Ticks at System.Timers.Timer's default interval of 100 ms on a pool thread. Each tick
        /// marshals the seek bar and time updates to the UI thread.
        /// </summary>
        public System.Timers.Timer seekTimer;
        /// <summary>
        /// Set by PlayAudio and read later by GetDuration and by the download inside GetFileLength.
        /// </summary>
        private string filePath;

        public TelemedicineAudioPlayerDialogFragment(TelemedicineAudioListViewFragment telemedicineAudioListViewFragment, Context context, TeleMedicineViewModel viewModel, Dictation telemedicineitem)
        {
            _telemedicineAudioListViewFragment = telemedicineAudioListViewFragment;
            _context = context;
            _teleMedicineViewModel = viewModel;
            _telemedicineitem = telemedicineitem;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_telemedicine_audio_player_bottomsheet, container, false);
        }

        /// <summary>
        /// Fills the sheet from the item and starts playback. _thisActivity is assigned here, so
        /// the methods that use it need this to have run first.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;

            DiscardButton = view.FindViewById<Button>(Resource.Id.DiscardButton);
            // Removing before adding keeps one Discard handler if the view is created again.
            DiscardButton.Click -= DiscardButton_Click;
            DiscardButton.Click += DiscardButton_Click;

            SubmitAudioButton = view.FindViewById<Button>(Resource.Id.SubmitAudioButton);
            // The submit button is hidden for every item, so the sheet offers playback and Discard
            // only.
            SubmitAudioButton.Visibility = ViewStates.Gone;

            DictationAppointmentDate = view.FindViewById<TextView>(Resource.Id.DictationAppointmentDate);
            DictationAppointmentDate.Text = _telemedicineitem.DOS;
            if (_telemedicineitem.DOS != null)
            {
                DictationAppointmentDate.Text = _telemedicineitem.DOS;
                DictationAppointmentDate.Visibility = ViewStates.Visible;
            }
            else
            {
                DictationAppointmentDate.Text = string.Empty;
                DictationAppointmentDate.Visibility = ViewStates.Gone;
            }

            DictationAudioStatus = view.FindViewById<TextView>(Resource.Id.DictationAudioStatus);
            // Same status rule as the list rows, where a null UploadedToServer shows Saved.
            if (_telemedicineitem.UploadedToServer.HasValue == true && _telemedicineitem.UploadedToServer.Value == true)
            {
                DictationAudioStatus.Text = "Uploaded";
                DictationAudioStatus.SetTextColor(Color.ParseColor("#6CDB97"));
                SubmitAudioButton.Visibility = ViewStates.Gone;
            }
            else
            {
                DictationAudioStatus.Text = "Saved";
                DictationAudioStatus.SetTextColor(Color.ParseColor("#FF9546"));
            }

            DictationAudioFileName = view.FindViewById<TextView>(Resource.Id.DictationAudioFileName);
            if (!string.IsNullOrEmpty(_telemedicineitem.AttachmentName))
            {
                DictationAudioFileName.Text = _telemedicineitem.DisplayFileName;
            }
            else if (string.IsNullOrEmpty(_telemedicineitem.DisplayFileName))
            {
                DictationAudioFileName.Text = "DictationAttachment_" + DateTime.Now.Ticks.ToString();
            }
            else
            {
                DictationAudioFileName.Text = _telemedicineitem.DisplayFileName;
            }
            DictationAudioLength = view.FindViewById<TextView>(Resource.Id.DictationAudioLength);
            DictationAudioSize = view.FindViewById<TextView>(Resource.Id.DictationAudioSize);
            seekbar = view.FindViewById<SeekBar>(Resource.Id.AudioSeekbar);
            position = view.FindViewById<TextView>(Resource.Id.position);

            playpause = view.FindViewById<ToggleButton>(Resource.Id.PlayButtonToggle);

            // Equals is called on FileName, so a null FileName throws here. A matching name
            // resumes or pauses the existing player and flips the toggle, instead of loading the
            // file again.
            if (_telemedicineitem.FileName.Equals(currentPlayingFileName))
            {
                ToggleAudioPlay();
                playpause.Toggle();
            }
            else
            {
                currentPlayingFileName = _telemedicineitem.FileName;
                PlayAudio(_telemedicineitem);
            }

            // Touches outside and the back key are both ignored, so Discard is the way out.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
        }

        /// <summary>
        /// Releases the player and timer before dismissing, so playback and the keep-screen-on flag
        /// do not outlive the sheet.
        /// </summary>
        private void DiscardButton_Click(object sender, EventArgs e)
        {
            ReleaseObject();
            this.Dismiss();
        }

        /// <summary>
        /// Flips between playing and paused. The screen is kept on while playing and allowed to
        /// sleep while paused. The timer is then started or stopped on the UI thread to match. A
        /// null player makes this do nothing.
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
                    _thisActivity.RunOnUiThread(() =>
                    {
                        ToggleSeekerTimer();
                    });
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// The first call creates and starts the timer whatever the play state. Later calls start
        /// it while playing and stop it otherwise.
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
                else if (player != null && player.IsPlaying)
                {
                    seekTimer.Start();
                }
                else
                {
                    seekTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Moves the seek bar to the current position and shows the time left as hh:mm:ss. For
        /// example, Duration 90000 and CurrentPosition 30000 leave 60000 ms, shown as "00:01:00".
        /// </summary>
        private void SeekTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                (this.Context as Activity).RunOnUiThread(() =>
                {
                    if (player != null)
                    {
                        // Setting Progress in code reports FromUser false, so
                        // Seekbar_ProgressChanged does not seek back from these updates.
                        seekbar.Progress = player.CurrentPosition;
                        TimeSpan t = TimeSpan.FromMilliseconds(player.Duration - player.CurrentPosition);
                        var remaningTimetring = t.ToString(@"hh\:mm\:ss");

                        position.Text = remaningTimetring;

                    }
                });
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Loads FilePath into the reused player with a synchronous Prepare, then sizes the seek
        /// bar and wires its handlers. When IsExistingFile is true it also starts playback. It
        /// returns false after tearing down the player and timer if any step throws, for example on
        /// an unsupported format.
        /// </summary>
        private bool PrepareAudioPlayer(string FilePath, bool IsExistingFile)
        {
            try
            {
                player = player ?? new MediaPlayer();
                // Reset is needed before SetDataSource, because a reused player may still hold an
                // earlier source.
                player.Reset();
                player.SetDataSource(FilePath);
                player.Prepare();

                seekbar.Max = player.Duration;
                seekbar.Progress = player.CurrentPosition;

                // Each handler is removed before being added, so repeated preparation leaves one
                // subscription per event.
                player.Completion -= Player_Completion;
                player.Completion += Player_Completion;
                playpause.Click -= Playpause_Click;
                playpause.Click += Playpause_Click;
                seekbar.ProgressChanged -= Seekbar_ProgressChanged;
                seekbar.ProgressChanged += Seekbar_ProgressChanged;

                if (IsExistingFile)
                {
                    ToggleAudioPlay();
                    _thisActivity.RunOnUiThread(() =>
                    {
                        // Checks the toggle so its state shows playing after playback starts.
                        playpause.Checked = true;
                    });
                }
            }
            catch (Exception ex)
            {
                // After a failure the timer and player are dropped to null. A later
                // ToggleAudioPlay then does nothing until a new prepare succeeds.
                seekTimer?.Stop();
                seekTimer?.Dispose();
                seekTimer = null;
                player?.Dispose();
                player = null;
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(_thisActivity, "File format is not supported or could not play this file.", ToastLength.Long).Show();
                });
                _teleMedicineViewModel.PostException(ex);
                return false;
            }
            return true;
        }
        private void Playpause_Click(object sender, EventArgs e)
        {
            ToggleAudioPlay();
        }
        /// <summary>
        /// Dialog-side loader that works like the adapter's PlayAudio, but returns after the "File
        /// Not Found" toast. Once preparation has been attempted it always fills in the length and
        /// size labels, even when preparation failed.
        /// </summary>
        public async void PlayAudio(Dictation item)
        {
            try
            {
                
                filePath = System.IO.Path.Combine(FileAccessHelper.GetDictationFolderPath(), item.FileName);
                if (!File.Exists(filePath))
                {
                    var dictationItemInBase64 = await _teleMedicineViewModel.GetDictationAudioFile(item.FileName);
                    if (!string.IsNullOrEmpty(dictationItemInBase64))
                    {
                        var bytes = Convert.FromBase64String(dictationItemInBase64);
                        File.WriteAllBytes(filePath, bytes);
                    }
                    else
                    {
                        (_context as MainActivity).RunOnUiThread(() =>
                        {
                            Toast toast = Toast.MakeText(this.Context as Activity, "File Not Found", ToastLength.Short);
                            toast.SetGravity(GravityFlags.Center, 0, 0);
                            toast.Show();
                        });
                        return;
                    }
                }
                // PlayAudio always passes true, so a successful prepare starts playing at once.
                if (!PrepareAudioPlayer(filePath, true))
                {
                    currentPlayingFileName = null;
                }
                GetDuration();
                GetFileLength(filePath);
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        private void Player_Completion(object sender, EventArgs e)
        {
            AudioCompleted();
        }

        /// <summary>
        /// Resets the sheet at the end of the track. It flips the toggle back, zeroes the seek bar
        /// and text, lets the screen sleep, and disposes the timer. The next ToggleAudioPlay
        /// creates a fresh timer through ToggleSeekerTimer.
        /// </summary>
        private void AudioCompleted()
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
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Only user drags seek the player, and e.Progress is in milliseconds because Max was set
        /// from Duration.
        /// </summary>
        private void Seekbar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            if (e.FromUser == true)
                player.SeekTo(e.Progress);
        }

        /// <summary>
        /// Stops and releases the player and disposes the timer. It also clears the current file
        /// name and the keep-screen-on flag. Null checks make a second call, such as Discard
        /// followed by OnDestroyView, harmless.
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
        /// Opens a separate MediaPlayer on the file path, on the UI thread, only to read its
        /// length. The result is formatted as zero-padded minutes and seconds. If Create returns
        /// null, the label is left unchanged.
        /// </summary>
        public void GetDuration()
        {
            
            try {
                _thisActivity.RunOnUiThread(() =>
                {
                  
                    mediaPlayer = MediaPlayer.Create(Android.App.Application.Context, Android.Net.Uri.Parse(filePath));
                    if (mediaPlayer != null)
                    {
                        // Whole seconds, with the remainder dropped. For example, 125000 ms gives
                        // dur 125, then durMin 2 becomes "02" and durSec 5 becomes "05", so the
                        // label reads "02 : 05". Minutes are not capped at 59.
                        int dur = mediaPlayer.Duration / 1000;
                        int durMin = dur / 60;
                        string durMinString = durMin.ToString();
                        if (durMinString.Length == 1)
                            durMinString = "0" + durMin.ToString();

                        int durSec = dur - 60 * durMin;
                        string durSecString = durSec.ToString();
                        if (durSecString.Length == 1)
                            durSecString = "0" + durSec.ToString();

                        DictationAudioLength.Text = durMinString + " : " + durSecString; ;
                        mediaPlayer.Release();
                        mediaPlayer = null;
                    }
                });
            }
            catch(Exception ex) {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows the file's size on the UI thread through ConvertBytesToKb, starting a download
        /// first if the file is missing. An empty file leaves the size label unchanged.
        /// </summary>
        public void GetFileLength(string audiofilePath)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    try
                    {
                        if (!File.Exists(audiofilePath))
                        {
                            // The download is started without being awaited, so OpenRead below
                            // runs at once. If the file is still absent, OpenRead throws and the
                            // inner catch posts the error. The download writes to the filePath
                            // field, not to audiofilePath.
                            Task.Run(async () =>
                            {
                                var dictationItemInBase64 =await _teleMedicineViewModel.GetDictationAudioFile(_telemedicineitem.FileName);
                                if (!string.IsNullOrEmpty(dictationItemInBase64))
                                {
                                    var bytes = Convert.FromBase64String(dictationItemInBase64);
                                    File.WriteAllBytes(filePath, bytes);
                                }
                                else
                                {
                                    (_context as MainActivity).RunOnUiThread(() =>
                                    {
                                        Toast toast = Toast.MakeText(this.Context as Activity, "File Not Found", ToastLength.Short);
                                        toast.SetGravity(GravityFlags.Center, 0, 0);
                                        toast.Show();
                                    });
                                }
                            });
                        }

                        using (System.IO.FileStream fs = System.IO.File.OpenRead(audiofilePath))
                        {
                            if (fs != null)
                            {
                                BinaryReader br = new BinaryReader(fs);
                                MemoryStream stream = new MemoryStream();
                                stream.SetLength(fs.Length);
                                fs.Read(stream.GetBuffer(), 0, (Int32)fs.Length);
                                if (fs.Length > 0)
                                {
                                    // The size comes from the stream length and is converted to
                                    // int before formatting.
                                    int audioinbyte = Convert.ToInt32(fs.Length);
                                    string returnSTring = ConvertBytesToKb(audioinbyte);
                                    DictationAudioSize.Text = returnSTring;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _teleMedicineViewModel.PostException(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the largest unit is reached. It formats
        /// with up to two decimals. For example, 1536 gives "1.5 KB", and 5000000 gives 4882.8 and
        /// then 4.77, so "4.77 MB". It returns null if formatting throws.
        /// </summary>
        public string ConvertBytesToKb(int audiosize)
        {
            string res = null;
            try
            {
                string[] sizes = { "B", "KB", "MB", "GB", "TB" };
                double len = Convert.ToDouble(audiosize);
                int order = 0;
                while (len >= 1024 && order < sizes.Length - 1)
                {
                    order++;
                    len = len / 1024;
                }
                res= String.Format("{0:0.##} {1}", len, sizes[order]);
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
            return res;

        }

        /// <summary>
        /// Java DecimalFormat "#.##" keeps at most two decimals and drops trailing zeros, so 2.50
        /// prints as "2.5".
        /// </summary>
        public static String floatForm(double d)
        {
            return new Java.Text.DecimalFormat("#.##").Format(d);
        }

        /// <summary>
        /// Picks the largest unit, in steps of 1024, that the size reaches, and formats with
        /// floatForm. For example, 500 gives "500 byte" and 1536 gives "1.5 Kb". Negative sizes
        /// fall under the first check.
        /// </summary>
        public static String bytesToHuman(long size)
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
        /// Releases playback whenever the sheet's view is torn down, whether it was closed by
        /// Discard or not.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ReleaseObject();
        }
    }
}
