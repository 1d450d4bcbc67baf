/*
 * Runs a modal audio dictation dialog: one image button starts a recording and then toggles pause
 * and resume, and the stop button saves it. PlayRecord creates a MediaRecorder that writes an
 * MPEG-4/AAC file into the dictation folder, and starts a one-second System.Timers.Timer whose
 * Elapsed handler advances the hrs/min/sec fields and pushes the clock text to the UI thread. The
 * click handlers and lifecycle overrides share the isRecording, isRecordingPaused, recorder and
 * timer fields: OnPause pauses, OnStop offers to save or discard, and ReleaseObject or
 * StopAndSaveRecording stops and frees the recorder. Saving reads the file, Base64-encodes it,
 * hands it to the view model together with the fragment's photo list, and then resets the dialog
 * on the UI thread. When Common.IsVersionSupportedForPauseRecording is false, the code stops the
 * recorder and zeroes the clock instead of pausing.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Core.ViewModels;
using System.Timers;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The constructor keeps the owning fragment, whose photo list is saved with the recording and
    /// cleared afterwards, and the view model, which supplies the file name and performs the save.
    /// </summary>
    public class ExternalDictationDialogFragmentforRecording : Android.App.DialogFragment 
    {
        /// <summary>
        /// Seconds part of the elapsed clock; OnCreateView and each reset set it back to 0.
        /// </summary>
        int sec = 1;
        int millisec = 1;
        private ImageView externalRecordstartButton;
        private Button externalDicCancelBtn;
        private Button externalRecordStopButton;
        private Button externalDictationDialogFragmentCancelBtn;
        private TextView external_paused_text;
        /// <summary>
        /// Empty until PlayRecord fills it from the view model; StopAndSaveRecording fetches it
        /// again if it is still empty.
        /// </summary>
        private string recordingFileName = string.Empty;
        public AlertDialog playpausebtnclick;
        public AlertDialog recordstartbtnclick;
        /// <summary>
        /// isRecording is true only while audio is being captured, and isRecordingPaused after a
        /// pause; a pause from the start button clears isRecording but leaves isRecordingPaused
        /// set.
        /// </summary>
        private bool isRecording;
        private bool isRecordingPaused;
        private System.Timers.Timer timer;
        private int hrs, min;
        private TextView txtTimer;
        /// <summary>
        /// Resolved once, when the dialog object is constructed.
        /// </summary>
        readonly string folderPath = FileAccessHelper.GetDictationFolderPath();
        private ExternalDictationViewModel externalDictationViewModel;
        private string fullFilePath;
        /// <summary>
        /// Status text set by the stop handlers next to the status id they pass to
        /// StopAndSaveRecording.
        /// </summary>
        public string dictationStatus;
        public MediaRecorder recorder;
        private ExternalDictationFragment externalFragment;
        /// <summary>
        /// Set by YES in the cancel confirmation; OnStop then releases the recorder instead of
        /// offering to save.
        /// </summary>
        private bool IsRecordingCanceled;
        private MainActivity _thisActivity;
        /// <summary>
        /// Holds the cancel confirmation so OnPause can dismiss it.
        /// </summary>
        private AlertDialog alert;
        /// <summary>
        /// Built by LoadProgressBar, shown while a save runs, and dismissed on success, on failure
        /// and in OnDestroyView.
        /// </summary>
        public AlertDialog externalDictationDialogProgressBar;

        public ExternalDictationDialogFragmentforRecording(ExternalDictationFragment _externalFragment, ExternalDictationViewModel _externalDictationViewModel)
        {
            externalFragment = _externalFragment;
            externalDictationViewModel = _externalDictationViewModel;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_external_audio_recorder_full, container, false);
            _thisActivity = Activity as MainActivity;
            externalRecordstartButton = view.FindViewById<ImageView>(Resource.Id.external_recordstartButton);
            externalDictationDialogFragmentCancelBtn = view.FindViewById<Button>(Resource.Id.external_recordCancelButton);
            externalDicCancelBtn = view.FindViewById<Button>(Resource.Id.external_cancelBtn);
            external_paused_text = view.FindViewById<TextView>(Resource.Id.external_paused_text);
            externalRecordStopButton = view.FindViewById<Button>(Resource.Id.external_recordStopButton);
            // Each handler is detached before it is attached so a button never holds the same
            // handler twice; OnDestroyView detaches all four again.
            externalDictationDialogFragmentCancelBtn.Click -= ExternalDictationDialogFragmentCancelBtn_Click;
            externalDictationDialogFragmentCancelBtn.Click += ExternalDictationDialogFragmentCancelBtn_Click;
            txtTimer = view.FindViewById<TextView>(Resource.Id.txtTimer);
            externalRecordstartButton.Click -= ExternalBillRecordstartButton_Click;
            externalRecordstartButton.Click += ExternalBillRecordstartButton_Click;
            externalRecordStopButton.Click -= ExternalRecordStopButton_Click;
            externalRecordStopButton.Click += ExternalRecordStopButton_Click;
            // The clock starts at 0:00:00 every time the view is created.
            hrs = 0;
            min = 0;
            sec = 0;
            // Outside touches and the back key cannot close the dialog, so it is closed only by
            // its buttons, a save or the lifecycle handlers.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            // Cleared here and set to true only after a successful save.
            externalDictationViewModel.IsDictated = false;
            externalDicCancelBtn.Click -= ExternalDicCancelBtn_Click;
            externalDicCancelBtn.Click += ExternalDicCancelBtn_Click;
            // Built ahead of time so a save can show it at once; StopAndSaveRecording rebuilds it
            // if it is null.
            LoadProgressBar();
            return view;
        }

        public  void LoadProgressBar()
        {
            var build = new AlertDialog.Builder(_thisActivity);
            build.SetCancelable(false);
            build.SetView(Resource.Layout.layout_loading_dialog);
            externalDictationDialogProgressBar = build.Create();
        }

        private void ExternalDicCancelBtn_Click(object sender, EventArgs e)
        {
            Dialog.Dismiss();
        }

        /// <summary>
        /// Pauses capture before asking. Example on a pause-capable version while recording: the
        /// timer stops, the recorder pauses and isRecording stays true, so NO resumes. If the start
        /// button had already paused it, isRecording is false and NO leaves it paused. Without
        /// pause support the recorder is stopped, so NO does nothing.
        /// </summary>
        private void ExternalDictationDialogFragmentCancelBtn_Click(object sender, EventArgs e)
        {
            if (isRecording || isRecordingPaused)
            {
                timer.Stop();
                if (Common.IsVersionSupportedForPauseRecording)
                {
                    if (isRecording)
                    {
                        recorder.Pause();
                        external_paused_text.Visibility = ViewStates.Visible;
                        isRecordingPaused = true;
                    }
                }
                else
                {
                    recorder.Stop();
                    hrs = 0;
                    min = 0;
                    sec = 0;
                }
            }
            var build = new AlertDialog.Builder(_thisActivity);
            alert = build.Create();

            alert.SetTitle("Info");
            alert.SetCancelable(false);
            alert.SetCanceledOnTouchOutside(false);
            alert.SetMessage("Do you want to cancel the Dictation?");
            alert.SetIcon(Resource.Drawable.info);
            // YES only flags the cancel and dismisses the dialog; the recorder and timer are
            // released in OnStop, which checks IsRecordingCanceled.
            alert.SetButton("YES", (c, ev) =>
            {
                IsRecordingCanceled = true;
                Dialog.Dismiss();
            });
            alert.SetButton2("NO", (c, ev) =>
            {
                if (recorder != null && Common.IsVersionSupportedForPauseRecording && isRecording)
                {
                    recorder.Resume();
                    timer.Start();
                    externalRecordstartButton.SetImageResource(Resource.Drawable.translucent_recording_active_with_colorfiltor);
                    external_paused_text.Visibility = ViewStates.Gone;
                    isRecordingPaused = false;
                    isRecording = true;
                    IsRecordingCanceled = false;
                }
            });
            alert.Show();
        }

        /// <summary>
        /// Saves with the DictationCompleted status id.
        /// </summary>
        private async void ExternalRecordStopButton_Click(object sender, EventArgs e)
        {
            dictationStatus = "Dictation Completed";
            await StopAndSaveRecording(Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.DictationCompleted));
        }

        /// <summary>
        /// Passes the PartialCompleted status id instead of DictationCompleted.
        /// </summary>
        private async void ScheduleStopNContinueButton_Click(object sender, EventArgs e)
        {
            dictationStatus = "in progress";
            await StopAndSaveRecording(Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.PartialCompleted));
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Dialog.Dismiss();
        }

        /// <summary>
        /// The start button is a three-way toggle behind the audio permission check: while
        /// recording it pauses; with an existing recorder that is not recording it resumes; with no
        /// recorder it starts a new recording. Any exception goes to the view model.
        /// </summary>
        private void ExternalBillRecordstartButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_thisActivity.CheckAudioPermissions())
                {
                    externalDicCancelBtn.Visibility = ViewStates.Gone;
                    externalRecordStopButton.Visibility = ViewStates.Visible;
                    externalDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;
                    if (isRecording)
                    {
                        timer.Stop();
                        if (Common.IsVersionSupportedForPauseRecording)
                        {
                            recorder.Pause();
                            external_paused_text.Visibility = ViewStates.Visible;
                            isRecordingPaused = true;
                        }
                        else
                        {
                            // Without pause support, stopping ends capture and zeroes the clock.
                            // The recorder stays non-null, so a later save still works, because
                            // StopRecorder tolerates a recorder that is already stopped.
                            recorder.Stop();
                            hrs = 0;
                            min = 0;
                            sec = 0;
                        }
                        externalRecordstartButton.SetImageResource(Resource.Drawable.translucent_recording_pause_with_colorfiltor_black);
                        externalRecordstartButton.ClearAnimation();
                        externalRecordStopButton.Visibility = ViewStates.Visible;
                        externalDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;
                        isRecording = false;
                    }
                    else if (recorder != null)
                    {
                        if (Common.IsVersionSupportedForPauseRecording)
                        {
                            recorder.Resume();
                            timer.Start();
                            externalRecordstartButton.SetImageResource(Resource.Drawable.translucent_recording_active_with_colorfiltor);
                            external_paused_text.Visibility = ViewStates.Gone;
                            isRecordingPaused = false;
                            isRecording = true;
                        }
                    }
                    else
                    {
                        PlayRecord();
                    }
                }
            }
            catch (Exception ex)
            {
                externalDictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Any existing file with the same name is deleted first, so the new recording does not mix
        /// with an older one.
        /// </summary>
        private void PlayRecord()
        {
            recordingFileName = externalDictationViewModel.GetRecordingFileName;
            fullFilePath = Path.Combine(folderPath, recordingFileName);
            recorder = new MediaRecorder();
            if (File.Exists(fullFilePath))
            {
                File.Delete(fullFilePath);
            }
            // MediaRecorder requires this order: source, then output format, then encoder and its
            // settings and the output file, then Prepare before Start.
            recorder.SetAudioSource(AudioSource.Mic);
            recorder.SetOutputFormat(OutputFormat.Mpeg4);
            recorder.SetAudioEncoder(AudioEncoder.Aac);
            recorder.SetAudioEncodingBitRate(10000);
            recorder.SetAudioSamplingRate(50000);
            recorder.SetOutputFile(fullFilePath);
            try
            {
                recorder.Prepare();
                recorder.Start();
            }
            catch
            {
                recorder.Release();
                recorder = null;
                throw;
            }
            // StartTimer only creates the timer; the Elapsed handler is attached and the timer
            // started here.
            StartTimer();
            if (timer != null)
            {
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }
            // Without pause support the start button is disabled, so the recording can end only
            // through stop or cancel; a successful save enables it again.
            if (!Common.IsVersionSupportedForPauseRecording)
            {
                externalRecordstartButton.Enabled = false;
            }
            isRecording = true;
            externalRecordstartButton.SetImageResource(Resource.Drawable.translucent_recording_active_with_colorfiltor);
            // Keeps the screen on while recording; a successful save and OnDestroyView clear the
            // flag.
            _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            externalRecordStopButton.Visibility = ViewStates.Visible;
            externalDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Creates a new, unstarted timer that fires every 1000 ms.
        /// </summary>
        private void StartTimer()
        {
            if (timer != null)
                timer = null;
            timer = new System.Timers.Timer();
            timer.Interval = 1000;
        }

        /// <summary>
        /// Runs on a timer thread, not the UI thread, so the label is updated through
        /// RunOnUiThread. Rollover example: at 0:59:59 a tick makes sec 60, giving min 60 and sec
        /// 0, then hrs 1 and min 0, so the label shows 1:00:00.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            sec++;
            if (sec == 60)
            {
                min++;
                sec = 0;
            }
            if (min == 60)
            {
                hrs++;
                min = 0;
            }
            _thisActivity.RunOnUiThread(() => txtTimer.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec));
        }

        /// <summary>
        /// Called from the stop button on the UI thread and from Task.Run in OnStop, so every view
        /// change goes through RunOnUiThread. The photo list is saved first, then the timer is
        /// stopped and dropped. Audio is saved only when a recorder exists.
        /// </summary>
        protected async System.Threading.Tasks.Task StopAndSaveRecording(int StatusId)
        {
            try
            {
                if (externalDictationDialogProgressBar == null)
                {
                    LoadProgressBar();
                }
                _thisActivity.RunOnUiThread(() => externalDictationDialogProgressBar.Show());
                externalFragment.SaveExtDictationPhotoList();
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                if (recorder != null)
                {
                    // StopRecorder comes before Release. Nulling the field and clearing both flags
                    // makes the lifecycle handlers treat the dialog as idle afterwards.
                    StopRecorder();
                    recorder.Release();
                    recorder = null;
                    isRecording = false;
                    isRecordingPaused = false;

                    // The whole file is read into memory and Base64-encoded; the view model also
                    // gets its path and name.
                    var base64ConvertedData = Convert.ToBase64String(File.ReadAllBytes(fullFilePath));

                    if (string.IsNullOrEmpty(recordingFileName))
                    {
                        recordingFileName = externalDictationViewModel.GetRecordingFileName;
                    }
                    // On success the dialog returns to idle: the start button is enabled, stop and
                    // cancel are hidden, the clock reads 0:00:00, the keep-screen-on flag is
                    // cleared, the dialog closes, a toast appears and IsDictated becomes true. On
                    // failure the dialog closes and images are cleared, but IsDictated stays
                    // false.
                    if (await externalDictationViewModel.SaveDictation(base64ConvertedData, fullFilePath, recordingFileName, externalFragment.EdPhotosList, null))
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            if (externalRecordstartButton != null)
                            {
                                externalRecordstartButton.Enabled = true;
                                externalRecordstartButton.SetImageResource(Resource.Drawable.translucent_recording_pause_with_colorfiltor_black);
                            }
                            if (externalRecordStopButton != null)
                            {
                                externalRecordStopButton.Visibility = ViewStates.Gone;
                            }
                            if (externalDictationDialogFragmentCancelBtn != null)
                            {
                                externalDictationDialogFragmentCancelBtn.Visibility = ViewStates.Gone;
                            }
                            hrs = 0;
                            min = 0;
                            sec = 0;
                            if (txtTimer != null)
                            {
                                txtTimer.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
                            }
                            _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                            if (Dialog != null)
                            {
                                Dialog.Dismiss();
                            }
                            Toast toast = Toast.MakeText(_thisActivity, "Succesfully Saved Audio", ToastLength.Short);
                            toast.SetGravity(GravityFlags.Center, 0, 0);
                            toast.Show();
                            externalDictationViewModel.IsDictated = true;
                            externalFragment.SubmitPhotoWithDictationClearImages();
                            if (externalDictationDialogProgressBar != null && externalDictationDialogProgressBar.IsShowing)
                            {
                                externalDictationDialogProgressBar.Dismiss();
                            }
                        });
                    }
                    else
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            if (Dialog != null)
                            {
                                Dialog.Dismiss();
                            }
                            externalFragment.SubmitPhotoWithDictationClearImages();
                            if (externalDictationDialogProgressBar != null && externalDictationDialogProgressBar.IsShowing)
                            {
                                externalDictationDialogProgressBar.Dismiss();
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                _thisActivity.RunOnUiThread(() =>
                {
                    if (externalDictationDialogProgressBar != null && externalDictationDialogProgressBar.IsShowing)
                    {
                        externalDictationDialogProgressBar.Dismiss();
                    }
                });
                externalDictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// If the user did not cancel and a recording is active or paused, this dialog is dismissed
        /// and the user is asked whether to save. YES saves on a background task and NO releases
        /// the recorder. A recorder in neither state is only marked paused. After a cancel, the
        /// recorder is released and the fragment's images are cleared.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            if (!IsRecordingCanceled)
            {
                if (recordstartbtnclick != null && recordstartbtnclick.IsShowing)
                {
                    recordstartbtnclick.Hide();
                }
                _thisActivity.RunOnUiThread(() =>
                {
                    if (recorder != null)
                    {
                        if (isRecording || isRecordingPaused)
                        {
                            if (timer != null)
                            {
                                timer.Stop();
                            }
                            if (Dialog != null)
                            {
                                Dialog.Dismiss();
                            }

                            // This local alert hides the alert field, so OnPause's dismiss does
                            // not reach this prompt.
                            var build = new AlertDialog.Builder(_thisActivity);
                            AlertDialog alert = build.Create();

                            alert.SetTitle("Info");
                            alert.SetCancelable(false);
                            alert.SetCanceledOnTouchOutside(false);
                            alert.SetMessage("Dictation was paused due to interruption.Do you want to save and exit.");
                            alert.SetIcon(Resource.Drawable.info);
                            alert.SetButton("YES, SUBMIT", (c, ev) =>
                            {
                                // The save runs on a background task; StopAndSaveRecording
                                // marshals its own UI updates.
                                System.Threading.Tasks.Task.Run(async () => await StopAndSaveRecording(Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.DictationCompleted)));
                            });
                            alert.SetButton2("NO, CANCEL", (c, ev) =>
                            {
                                alert.Dismiss();
                                ReleaseObject();
                            });
                            alert.Show();
                        }
                        else
                        {
                            if (timer != null)
                            {
                                timer.Stop();
                            }
                            isRecordingPaused = true;
                        }
                    }
                });
            }
            else
            {
                ReleaseObject();
                externalFragment.SubmitPhotoWithDictationClearImages();
            }
        }

        /// <summary>
        /// Undoes what OnCreateView and PlayRecord set up: the click handlers, the keep-screen-on
        /// flag and any visible progress dialog.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            externalDictationDialogFragmentCancelBtn.Click -= ExternalDictationDialogFragmentCancelBtn_Click;
            externalRecordstartButton.Click -= ExternalBillRecordstartButton_Click;
            externalRecordStopButton.Click -= ExternalRecordStopButton_Click;
            externalDicCancelBtn.Click -= ExternalDicCancelBtn_Click;
            _thisActivity.RunOnUiThread(() =>
            {
                if (externalDictationDialogProgressBar != null && externalDictationDialogProgressBar.IsShowing)
                {
                    externalDictationDialogProgressBar.Dismiss();
                }
            });
        }

        /// <summary>
        /// Unlike a save, this stops and disposes the timer and frees the recorder without reading
        /// or uploading the file, which stays on disk.
        /// </summary>
        private void ReleaseObject()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            if (recorder != null)
            {
                StopRecorder();
                recorder.Release();
                recorder = null;
                isRecording = false;
                isRecordingPaused = false;
            }
        }

        /// <summary>
        /// MediaRecorder.Stop throws IllegalStateException when the recorder is not recording.
        /// Catching it lets the release paths call Stop whether or not the recorder was already
        /// stopped.
        /// </summary>
        private void StopRecorder()
        {
            try
            {
                recorder.Stop();
            }
            catch (Java.Lang.IllegalStateException)
            {
                // Recorder was already stopped.
            }
        }

        /// <summary>
        /// Pauses the same way the start button does. On a pause-capable version this leaves
        /// isRecordingPaused true, so the following OnStop shows the save prompt. Without pause
        /// support the recorder is stopped and both flags end false, so OnStop only marks it paused
        /// and does not ask.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            _thisActivity.RunOnUiThread(() =>
            {
                // Closes the cancel confirmation so it does not stay open while the dialog is in
                // the background.
                if (alert != null)
                {
                    alert.Dismiss();
                }
            });

            if (isRecording)
            {
                timer.Stop();
                if (Common.IsVersionSupportedForPauseRecording)
                {
                    recorder.Pause();
                    external_paused_text.Visibility = ViewStates.Visible;
                    isRecordingPaused = true;
                }
                else
                {
                    StopRecorder();
                    hrs = 0;
                    min = 0;
                    sec = 0;
                }
                externalRecordstartButton.SetImageResource(Resource.Drawable.translucent_recording_pause_with_colorfiltor_black);
                externalRecordstartButton.ClearAnimation();
                externalRecordStopButton.Visibility = ViewStates.Visible;
                externalDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;
                isRecording = false;
            }
        }

    }
}
