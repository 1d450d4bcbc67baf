/*
 * Records a microphone dictation for one schedule entry into an MPEG-4/AAC file, shows the elapsed
 * time, and passes the file to the schedule view model as Base64 when the user saves or the dialog
 * is interrupted. The round start button moves through starting, pausing and resuming. A
 * one-second System.Timers.Timer drives the h:mm:ss display. StopAndSaveRecording is the shared
 * save path for both save buttons and for OnStop: it stops the timer and recorder, uploads through
 * SaveDictation, then resets the controls. OnStop and OnDestroyView handle leaving mid-recording
 * by saving in the background, asking the user, or releasing through ReleaseObject.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Dialog for one schedule entry. It calls members of the host activity cast to MainActivity
    /// throughout, so it works only when hosted there.
    /// </summary>
    public class ScheduleDictationDailogFragment : DialogFragment
    {
        private ImageView ScheduleRecordstartButton;
        private Button schedueDicCancelBtn;
        private Button ScheduleStopNContinueButton;
        private Button ScheduleRecordStopButton;
        private Button scheduleDictationDialogFragmentCancelBtn;
        private TextView Schedule_paused_text;
        public AlertDialog playpausebtnclick;
        public AlertDialog recordstartbtnclick;
        /// <summary>
        /// True only while audio is being captured; false once paused, stopped or saved.
        /// </summary>
        private bool isRecording;
        /// <summary>
        /// Set when MediaRecorder.Pause is used. OnStop also sets it so OnDestroyView sees an
        /// interrupted recording.
        /// </summary>
        private bool isRecordingPaused;
        /// <summary>
        /// Replaced by StartTimer for each new recording, and set to null by StopAndSaveRecording
        /// and ReleaseObject.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Elapsed-time counters advanced by Timer_Elapsed. OnCreateView sets sec back to 0, so its
        /// initializer only holds until the view exists.
        /// </summary>
        private int hrs;
        private int min;
        private int sec = 1;
        private int millisec = 1;

        private TextView txtTimer;

        private ScheduleViewModel scheduleViewModel;
        private ScheduleResponseWrapper schedule;
        /// <summary>
        /// Set by PlayRecord and read again by StopAndSaveRecording to load the finished file.
        /// </summary>
        private string fullFilePath;
        string recordingFileName = string.Empty;
        public string dictationStatus;


        /// <summary>
        /// Resolved once, when the fragment is constructed.
        /// </summary>
        string folderPath = FileAccessHelper.GetDictationFolderPath();
        public MediaRecorder recorder;
        public int SelectedItem;
        ScheduleFragment scheduleFragment;

        /// <summary>
        /// Set only by the cancel button that is shown during recording. It stops OnStop from
        /// auto-saving and makes OnDestroyView ask the user instead.
        /// </summary>
        private bool IsRecordingCanceled;
        /// <summary>
        /// Written on a thread-pool task and read on the UI thread in OnDestroyView, hence
        /// volatile. While it is true, OnDestroyView on older SDKs does not release the recorder
        /// under the running save.
        /// </summary>
        private volatile bool isSavingOnStop;
        private MainActivity _thisActivity;
        private OTPActivity _oTPActivity;

        /// <summary>
        /// SelectedItem is handed back to SetScheduleListScrollPosition when the dialog closes, so
        /// the list can return to the entry that was dictated.
        /// </summary>
        public ScheduleDictationDailogFragment(ScheduleFragment _scheduleFragment, ScheduleViewModel _scheduleViewModel, ScheduleResponseWrapper _schedule, int _selectedItem)
        {
            scheduleFragment = _scheduleFragment;
            scheduleViewModel = _scheduleViewModel;
            schedule = _schedule;
            SelectedItem = _selectedItem;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {

            // Each Click handler is removed before it is added, so it is attached at most once
            // even if the view is created again.
            View view = inflater.Inflate(Resource.Layout.ScheduleDictationDailog, container, false);
            _thisActivity = Activity as MainActivity;
            _oTPActivity = Activity as OTPActivity;
            ScheduleRecordstartButton = view.FindViewById<ImageView>(Resource.Id.datamodel_header_dica_recordstart);
            ScheduleStopNContinueButton = view.FindViewById<Button>(Resource.Id.datamodel_header_dica_stopNcontinue);
            scheduleDictationDialogFragmentCancelBtn = view.FindViewById<Button>(Resource.Id.datamodel_header_dica_cancel1);
            schedueDicCancelBtn = view.FindViewById<Button>(Resource.Id.datamodel_header_dica_cancel);
            Schedule_paused_text = view.FindViewById<TextView>(Resource.Id.schedule_paused_text);
            ScheduleRecordStopButton = view.FindViewById<Button>(Resource.Id.datamodel_header_dica_RecordStop);
            scheduleDictationDialogFragmentCancelBtn.Click -= ScheduleDictationDialogFragmentCancelBtn_Click;
            scheduleDictationDialogFragmentCancelBtn.Click += ScheduleDictationDialogFragmentCancelBtn_Click;
            txtTimer = view.FindViewById<TextView>(Resource.Id.schedule_dictapage_timer);

            ScheduleRecordstartButton.Click -= SuperBillRecordstartButton_Click;
            ScheduleRecordstartButton.Click += SuperBillRecordstartButton_Click;

            ScheduleStopNContinueButton.Click -= ScheduleStopNContinueButton_Click;
            ScheduleStopNContinueButton.Click += ScheduleStopNContinueButton_Click;

            ScheduleRecordStopButton.Click -= ScheduleRecordStopButton_Click;
            ScheduleRecordStopButton.Click += ScheduleRecordStopButton_Click;

            hrs = 0;
            min = 0;
            sec = 0;
            // With both flags off, the dialog can be closed only by its buttons, so every exit
            // passes through a handler that deals with the recorder.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);

            // IsDictated stays false unless a save handler later sets it from the result.
            scheduleViewModel.IsDictated = false;

            schedueDicCancelBtn.Click -= SchedueDicCancelBtn_Click;
            schedueDicCancelBtn.Click += SchedueDicCancelBtn_Click;
            return view;
        }

        /// <summary>
        /// Only closes the dialog. This button is hidden once recording starts, so it is the exit
        /// used before any audio exists.
        /// </summary>
        private void SchedueDicCancelBtn_Click(object sender, EventArgs e)
        {
            Dialog.Dismiss();
        }

        /// <summary>
        /// Marks the recording as canceled, so OnStop skips its auto-save and OnDestroyView decides
        /// what happens to the recorder.
        /// </summary>
        private void ScheduleDictationDialogFragmentCancelBtn_Click(object sender, EventArgs e)
        {

            scheduleFragment.SetScheduleListScrollPosition(this.SelectedItem);
            IsRecordingCanceled = true;
            Dialog.Dismiss();


        }
        /// <summary>
        /// Saves with the DictationComplete status. StopAndSaveRecording also returns true when
        /// there was no recorder, so the toast then reports success even though nothing was
        /// uploaded.
        /// </summary>
        private async void ScheduleRecordStopButton_Click(object sender, EventArgs e)
        {
            dictationStatus = "Dictation Completed";
            var saved = await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.DictationComplete));
            scheduleFragment.SetScheduleListScrollPosition(this.SelectedItem);
            _thisActivity.RunOnUiThread(() =>
            {
                if (Dialog != null)
                {
                    Dialog.Dismiss();
                }
                Toast toast;
                toast = Toast.MakeText(_thisActivity, saved ? "Succesfully Saved Audio" : "Audio was not saved", ToastLength.Short);
                toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
                scheduleViewModel.IsDictated = saved;
            });
        }

        /// <summary>
        /// Same flow as the stop button, but it saves with the Paused status and the status text
        /// "in progress".
        /// </summary>
        private async void ScheduleStopNContinueButton_Click(object sender, EventArgs e)
        {

            dictationStatus = "in progress";
            var saved = await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.Paused));
            scheduleFragment.SetScheduleListScrollPosition(this.SelectedItem);
            _thisActivity.RunOnUiThread(() =>
            {
                if (Dialog != null)
                {
                    Dialog.Dismiss();
                }
                Toast toast;
                toast = Toast.MakeText(_thisActivity, saved ? "Succesfully Saved Audio" : "Audio was not saved", ToastLength.Short);
                toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
                scheduleViewModel.IsDictated = saved;
            });
        }
        /// <summary>
        /// Restores the list position and closes the dialog.
        /// </summary>
        private void Cancel_Click(object sender, System.EventArgs e)
        {
            scheduleFragment.SetScheduleListScrollPosition(this.SelectedItem);
            Dialog.Dismiss();
        }



        /// <summary>
        /// If CheckAudioPermissions is false, nothing changes. Otherwise a tap pauses an active
        /// recording, resumes a paused one, or starts a new one.
        /// </summary>
        private void SuperBillRecordstartButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_thisActivity.CheckAudioPermissions())  //check if permissions are alloweed
                {
                    schedueDicCancelBtn.Visibility = ViewStates.Gone;
                    ScheduleStopNContinueButton.Visibility = ViewStates.Visible;
                    ScheduleRecordStopButton.Visibility = ViewStates.Visible;
                    scheduleDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;

                    if (isRecording)
                    {
                        timer.Stop();

                        // Pause keeps the file open so it can be resumed. Without pause support
                        // the recorder is stopped instead and the counters are zeroed, but the
                        // recorder stays non-null.
                        if (Common.IsVersionSupportedForPauseRecording)
                        {
                            recorder.Pause();
                            Schedule_paused_text.Visibility = ViewStates.Visible;
                            isRecordingPaused = true;
                        }
                        else
                        {
                            recorder.Stop();
                            hrs = 0;
                            min = 0;
                            sec = 0;
                        }

                        ScheduleRecordstartButton.SetImageResource(Resource.Drawable.record);
                        ScheduleRecordstartButton.ClearAnimation();
                        ScheduleStopNContinueButton.Visibility = ViewStates.Visible;
                        ScheduleRecordStopButton.Visibility = ViewStates.Visible;
                        scheduleDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;
                        isRecording = false;
                    }
                    else
                    {
                        // A non-null recorder here means a paused or stopped recording. Resume is
                        // tried only where pausing is supported; otherwise the tap does nothing.
                        if (recorder != null)
                        {
                            if (Common.IsVersionSupportedForPauseRecording)
                            {
                                recorder.Resume();
                                timer.Start();
                                ScheduleRecordstartButton.SetImageResource(Resource.Drawable.pausescreen);
                                Schedule_paused_text.Visibility = ViewStates.Gone;
                                isRecordingPaused = false;
                                isRecording = true;
                            }
                        }
                        else
                        {
                            // No recorder exists yet, so a new file and recorder are created.
                            PlayRecord();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a recorder call in the wrong state, is passed to the view
                // model instead of crashing the click handler.
                scheduleViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// The file name comes from the view model for this schedule item. A file left at that path
        /// from an earlier attempt is deleted first, so the new recording starts from empty.
        /// </summary>
        private void PlayRecord()
        {
            recordingFileName = scheduleViewModel.GetRecordingFileName(schedule.Item);
            fullFilePath = System.IO.Path.Combine(folderPath, recordingFileName);
            recorder = new MediaRecorder();

            if (System.IO.File.Exists(fullFilePath))
            {
                System.IO.File.Delete(fullFilePath);
            }
            // MediaRecorder requires this order: source, output format, encoder and settings,
            // output file, Prepare, then Start.
            recorder.SetAudioSource(AudioSource.Mic);
            recorder.SetOutputFormat(OutputFormat.Mpeg4);
            recorder.SetAudioEncoder(AudioEncoder.Aac);
            recorder.SetAudioEncodingBitRate(10000);
            recorder.SetAudioSamplingRate(50000);
            recorder.SetOutputFile(fullFilePath);
            recorder.Prepare();

            recorder.Start();
            // StartTimer makes a new timer, and the Elapsed handler is attached here once for each
            // new recording.
            StartTimer();
            if (timer != null)
            {
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }

            // Without pause support, a second tap could not be resumed, so the button is disabled
            // until StopAndSaveRecording enables it again.
            if (!Common.IsVersionSupportedForPauseRecording)
            {
                ScheduleRecordstartButton.Enabled = false;
            }
            isRecording = true;
            ScheduleRecordstartButton.SetImageResource(Resource.Drawable.pausescreen);
            // Keeps the screen on during capture. It is cleared after a save and in OnDestroyView.
            _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            ScheduleStopNContinueButton.Visibility = ViewStates.Visible;
            ScheduleRecordStopButton.Visibility = ViewStates.Visible;
            scheduleDictationDialogFragmentCancelBtn.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Only creates the timer with a one-second interval. PlayRecord attaches the handler and
        /// starts it.
        /// </summary>
        private void StartTimer()
        {
            if (timer != null)
            {
                timer = null;  //its causing exception when dispose called
            }

            timer = new System.Timers.Timer();
            timer.Interval = 1000; // 1000 ms between ticks - -1 second    
        }
        /// <summary>
        /// Runs on a thread-pool thread, so the text is posted to the UI thread. The carries chain:
        /// at 0:59:59 the next tick makes sec 60, which gives min 60 and sec 0, which gives hrs 1
        /// and min 0, displayed as "1:00:00".
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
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

            _thisActivity.RunOnUiThread(() =>
            {
                txtTimer.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
            });
        }
        /// <summary>
        /// Returns true after a successful upload, and also when no recorder existed and nothing
        /// was saved. It returns false if stopping, reading the file or SaveDictation throws. The
        /// whole file is read into memory and Base64-encoded before upload.
        /// </summary>
        protected async Task<bool> StopAndSaveRecording(int StatusId)
        {
            try
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                if (recorder != null)
                {
                    recorder.Stop();
                    recorder.Release();
                    recorder = null;
                    isRecording = false;
                    isRecordingPaused = false;

                    string Base64Str = Convert.ToBase64String(File.ReadAllBytes(fullFilePath));

                    await scheduleViewModel.SaveDictation(Base64Str, StatusId, fullFilePath, recordingFileName, schedule.Item);
                    // Resetting the controls is posted to the UI thread because this method can
                    // run on a Task.Run thread from OnStop or the alert.
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (ScheduleRecordstartButton != null)
                        {
                            ScheduleRecordstartButton.Enabled = true;
                            ScheduleRecordstartButton.SetImageResource(Resource.Drawable.record);
                        }
                        if (ScheduleStopNContinueButton != null)
                        {
                            ScheduleStopNContinueButton.Visibility = ViewStates.Gone;
                        }
                        if (ScheduleRecordStopButton != null)
                        {
                            ScheduleRecordStopButton.Visibility = ViewStates.Gone;
                        }
                        if (scheduleDictationDialogFragmentCancelBtn != null)
                        {
                            scheduleDictationDialogFragmentCancelBtn.Visibility = ViewStates.Gone;
                        }

                        hrs = 0;
                        min = 0;
                        sec = 0;

                        if (txtTimer != null)
                        {

                            txtTimer.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);

                        }
                        _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    });
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Hides the alert only if it is showing, then decides on the UI thread what to do with a
        /// live recorder.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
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
                        // An interrupted recording that was not canceled is saved as Paused in the
                        // background. The early return skips the pause marking below.
                        if (!IsRecordingCanceled)
                        {
                            if (timer != null)
                            {
                                timer.Stop();
                            }
                            if (Dialog != null)
                            {
                                Dialog.Dismiss();
                            }
                            isSavingOnStop = true;
                            Task.Run(async () =>
                            {
                                await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.Paused));

                                // The recorder is already null after the save, so this mostly
                                // disposes any timer that is left.
                                ReleaseObject();
                                isSavingOnStop = false;
                            });
                            return;
                        }
                    }


                    // Reached when the recorder exists but is stopped, or when the user canceled.
                    // The recording is marked paused for OnDestroyView.
                    if (timer != null)
                    {
                        timer.Stop();
                    }

                    isRecordingPaused = true;
                }
            });
        }
        /// <summary>
        /// On SDK versions above 23, a canceled but still live recording prompts the user: OK saves
        /// as Paused, CANCEL releases it. On lower versions the recorder is released unless
        /// OnStop's background save is still running.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if ((int)Build.VERSION.SdkInt > 23)
            {
                if ((isRecording || isRecordingPaused) && IsRecordingCanceled)
                {
                    AlertDialog builder = new AlertDialog.Builder(_thisActivity).Create();
                    builder.SetTitle("Info");
                    builder.SetCancelable(false);
                    builder.SetCanceledOnTouchOutside(false);
                    builder.SetMessage("Dictation was paused due to interruption.Do you want to save and exit.");
                    builder.SetIcon(Resource.Drawable.icon);
                    builder.SetButton("OK", (c, ev) =>
                    {
                        Task.Run(async () =>
                        {
                            await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.Paused));
                        });
                    });
                    builder.SetButton2("CANCEL", (c, ev) =>
                    {
                        ReleaseObject();
                    });
                    builder.Show();
                }
            }
            else if (!isSavingOnStop)
            {
                ReleaseObject();
            }
            _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// Stops and frees the timer and recorder. Each is set to null, so calling this again does
        /// nothing.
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
                recorder.Stop();
                recorder.Release();
                recorder = null;
                isRecording = false;
                isRecordingPaused = false;
            }
        }
    }
}
