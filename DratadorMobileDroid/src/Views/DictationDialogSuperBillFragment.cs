/*
 * Shows a dialog that cannot be dismissed by an outside tap or the back key and records microphone
 * audio for a super bill to a file. It has a start/pause toggle, a stop-and-save button and a
 * running h:mm:ss timer. The first start press creates the recorder through PlayRecord; later
 * presses pause or resume, or stop outright where pausing isn't supported. Stop-and-save and
 * OnStop both go through StopAndSaveRecording, which stops the timer and recorder, reads the file
 * as Base64 and passes it to the view model's SaveDictation. The fields recorder, timer,
 * isRecording, isRecordingPaused and IsRecordingCanceled are shared state that OnStop,
 * OnDestroyView and ReleaseObject read to decide whether to save or discard.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.IO;
using System.Timers;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Media;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.App;

using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using Android.Graphics;
using Dratador.Mobile.Core.Utility;
using Android.App.Admin;

namespace Dratador.Mobile.Droid.Views
{
    public class DictationDialogSuperBillFragment : DialogFragment
    {
        private ImageView SuperBillRecordstartButton;
        private Button SuperBillRecordstopNContinueButton;
        private TextView SuperBill_paused_text;
        private Button Cancel;
        public AlertDialog playpausebtnclick;
        public AlertDialog recordstartbtnclick;
        /// <summary>
        /// True only while the recorder is capturing; cleared on pause, on stop and when the
        /// recorder is released.
        /// </summary>
        private bool isRecording = false;
        /// <summary>
        /// True after a pause, and also set by OnStop when it does not save, so the later lifecycle
        /// checks treat the session as interrupted.
        /// </summary>
        private bool isRecordingPaused = false;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why Timer_Elapsed
        /// updates txtTimer through RunOnUiThread.
        /// </summary>
        private Timer timer;
        private int hrs;
        private int min;
        /// <summary>
        /// OnCreateView sets all three counters to zero before any recording can start.
        /// </summary>
        private int sec = 1;
        private TextView txtTimer;

        private SuperBillViewModel superBillViewModel;
        private string fullFilePath;
        private string recordingFileName = string.Empty;
        public string dictationStatus;
        public MediaRecorder recorder;
        /// <summary>
        /// Evaluated once, when the fragment instance is constructed.
        /// </summary>
        string folderPath = FileAccessHelper.GetDictationFolderPath();
        /// <summary>
        /// Set only by Cancel_Click; OnStop auto-saves only while it is false, and OnDestroyView
        /// prompts only while it is true.
        /// </summary>
        bool IsRecordingCanceled;

        private MainActivity _thisActivity;

        public DictationDialogSuperBillFragment(SuperBillViewModel _superBillViewModel)
        {
            superBillViewModel = _superBillViewModel;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.dictation_dialog_fragment_superBill, container, false);
            _thisActivity = this.Activity as MainActivity;
            SuperBillRecordstartButton = view.FindViewById<ImageView>(Resource.Id.SuperBillDictationRecordstart);
            SuperBillRecordstopNContinueButton = view.FindViewById<Button>(Resource.Id.SuperBillDictationRecordstopNContinue);
            SuperBill_paused_text = view.FindViewById<TextView>(Resource.Id.SuperBill_paused_text);
            Cancel = view.FindViewById<Button>(Resource.Id.Cancel);

            // Detaching before attaching keeps a single subscription if OnCreateView runs again on
            // the same instance, so one click never fires the handler twice.
            Cancel.Click -= Cancel_Click;
            Cancel.Click += Cancel_Click;

            txtTimer = view.FindViewById<TextView>(Resource.Id.txtTimer);
            SuperBillRecordstartButton.Click -= SuperBillRecordstartButton_Click;
            SuperBillRecordstartButton.Click += SuperBillRecordstartButton_Click;

            SuperBillRecordstopNContinueButton.Click -= SuperBillRecordstopNContinueButton_Click;
            SuperBillRecordstopNContinueButton.Click += SuperBillRecordstopNContinueButton_Click;
            hrs = 0;
            min = 0;
            sec = 0;
            // With both flags off, the dialog closes only through Cancel, stop-and-save or the
            // lifecycle handlers below.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            // Stays false unless SuperBillRecordstopNContinueButton_Click completes a save without
            // an exception.
            superBillViewModel.IsDictated = false;
            //Applying Quicksand-Medium to all text fields
            TextView dictation = view.FindViewById<TextView>(Resource.Id.dictation);
            Typeface tf1 = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            dictation.SetTypeface(tf1, TypefaceStyle.Bold);

            Typeface tf2 = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            SuperBill_paused_text.SetTypeface(tf2, TypefaceStyle.Normal);

            Typeface tf3 = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            Cancel.SetTypeface(tf3, TypefaceStyle.Normal);

            Typeface tf4 = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            SuperBillRecordstopNContinueButton.SetTypeface(tf4, TypefaceStyle.Normal);

            return view;
        }



        /// <summary>
        /// Marks the cancel before dismissing, so the OnStop caused by the dismissal does not
        /// auto-save. The recorder is not stopped here; OnStop and OnDestroyView decide what
        /// happens to it.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            IsRecordingCanceled = true;
            Dialog.Dismiss();
        }

        /// <summary>
        /// Picks one of three actions from the current state. While recording, it pauses or stops.
        /// When a recorder exists but is not recording, it resumes, and only where pausing is
        /// supported. With no recorder, it starts a new one. If CheckAudioPermissions returns
        /// false, the press does nothing.
        /// </summary>
        private void SuperBillRecordstartButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_thisActivity.CheckAudioPermissions())
                {
                    SuperBillRecordstopNContinueButton.Visibility = ViewStates.Visible;
                    if (isRecording)
                    {
                        timer.Stop();
                        if (Common.IsVersionSupportedForPauseRecording)
                        {
                            recorder.Pause();
                            SuperBill_paused_text.Visibility = ViewStates.Visible;
                            isRecordingPaused = true;
                        }
                        else
                        {
                            // Where pausing isn't supported, the recorder is stopped but the field
                            // stays non-null. PlayRecord has already disabled the start button, so
                            // the only way on is stop-and-save, which reads the finished file.
                            recorder.Stop();
                            hrs = 0;
                            min = 0;
                            sec = 0;
                        }
                        SuperBillRecordstartButton.SetImageResource(Resource.Drawable.ic_play_arrow_black_24dp);
                        SuperBillRecordstopNContinueButton.Visibility = ViewStates.Visible;
                        isRecording = false;
                    }
                    else if (recorder != null)
                    {
                        if (Common.IsVersionSupportedForPauseRecording)
                        {
                            recorder.Resume();
                            timer.Start();
                            SuperBillRecordstartButton.SetImageResource(Resource.Drawable.ic_pause_black_24dp);
                            SuperBill_paused_text.Visibility = ViewStates.Gone;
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
                superBillViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Any existing file at the target path is deleted, so each new recording replaces it.
        /// MediaRecorder needs the audio source set before the output format, the encoder after the
        /// format, and Prepare before Start; reordering these calls makes the recorder throw.
        /// </summary>
        private void PlayRecord()
        {
            try
            {
                recordingFileName = superBillViewModel.GetRecordingFileName;
                fullFilePath = System.IO.Path.Combine(folderPath, recordingFileName);

                recorder = new MediaRecorder();
                if (File.Exists(fullFilePath))
                {
                    File.Delete(fullFilePath);
                }
                recorder.SetAudioSource(AudioSource.Mic);
                recorder.SetOutputFormat(OutputFormat.Mpeg4);
                recorder.SetAudioEncoder(AudioEncoder.Aac);
                recorder.SetAudioEncodingBitRate(10000);
                recorder.SetAudioSamplingRate(50000);
                recorder.SetOutputFile(fullFilePath);
                recorder.Prepare();
                recorder.Start();
                // StartTimer only creates the timer; the Elapsed handler and Start are added here,
                // after the recorder has started.
                StartTimer();

                if (timer != null)
                {
                    timer.Elapsed += Timer_Elapsed;
                    timer.Start();
                }

                if (!Common.IsVersionSupportedForPauseRecording)
                {
                    SuperBillRecordstartButton.Enabled = false;
                }
                isRecording = true;
                SuperBillRecordstartButton.SetImageResource(Resource.Drawable.ic_pause_black_24dp);
                // Keeps the screen on while recording; StopAndSaveRecording and OnDestroyView
                // clear the flag.
                _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                SuperBillRecordstopNContinueButton.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                // Nulling the recorder after a failure sends the next start press back to
                // PlayRecord instead of the resume branch.
                recorder?.Release();
                recorder = null;
                superBillViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Drops the reference to any previous timer without stopping or disposing it, then creates
        /// a fresh 1000 ms timer. The new timer is not started and has no handler yet.
        /// </summary>
        private void StartTimer()
        {
            if (timer != null)
            {
                timer = null;
            }
            timer = new System.Timers.Timer();
            timer.Interval = 1000;
        }

        /// <summary>
        /// Advances the counters with carry. For example, from 0:59:59 sec reaches 60, so min
        /// becomes 60 and sec 0, then hrs becomes 1 and min 0, and the label shows 1:00:00. Hours
        /// have no upper bound.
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
            _thisActivity.RunOnUiThread(() =>
            {
                txtTimer.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
            });
        }

        /// <summary>
        /// Awaits the save with the Completed status, then dismisses the dialog and shows a toast
        /// on the UI thread. StopAndSaveRecording posts and rethrows any failure, and it is caught
        /// here, so in that case IsDictated is not set and the dialog stays open.
        /// </summary>
        private async void SuperBillRecordstopNContinueButton_Click(object sender, EventArgs e)
        {
            try
            {
                dictationStatus = "in progress";
                await StopAndSaveRecording(Convert.ToInt32(Enumeration.DictationRecordStatus.Completed));
                _thisActivity.RunOnUiThread(() =>
                {
                    if (Dialog != null)
                    {
                        Dialog.Dismiss();
                    }
                    Toast toast = Toast.MakeText(_thisActivity, "Succesfully Saved Audio", ToastLength.Short);
                    toast.SetGravity(GravityFlags.Center, 0, 0);
                    toast.Show();

                });
                superBillViewModel.IsDictated = true;
            }
            catch (Exception ex)
            {
                superBillViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// The timer is stopped first so no tick changes the counters after the reset below. If the
        /// recorder is null, nothing is saved and the UI is not reset. The whole file is read into
        /// memory and encoded as Base64 for SaveDictation. UI changes go through RunOnUiThread
        /// because OnStop and OnDestroyView call this from Task.Run.
        /// </summary>
        protected async Task StopAndSaveRecording(int StatusId)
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

                    string base64String = Convert.ToBase64String(File.ReadAllBytes(fullFilePath));
                    await superBillViewModel.SaveDictation(base64String, StatusId, fullFilePath, recordingFileName);

                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (SuperBillRecordstartButton != null)
                        {
                            SuperBillRecordstartButton.Enabled = true;
                            SuperBillRecordstartButton.SetImageResource(Resource.Drawable.ic_play_arrow_black_24dp);
                        }
                        if (SuperBillRecordstopNContinueButton != null)
                        {
                            SuperBillRecordstopNContinueButton.Visibility = ViewStates.Gone;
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

            }
            catch (System.Exception ex)
            {
                superBillViewModel.PostException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs its work on the UI thread. When a recorder exists and a recording is active or
        /// paused without a cancel, the dialog is dismissed and the recording is saved in the
        /// background. Otherwise the timer is halted and the session is marked paused.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            if (recordstartbtnclick != null)
            {
                if (recordstartbtnclick.IsShowing)
                {
                    recordstartbtnclick.Hide();
                }
            }

            _thisActivity.RunOnUiThread(() =>
            {
                if (recorder != null)
                {
                    if ((isRecording == true || isRecordingPaused == true) && IsRecordingCanceled == false)
                    {
                        if (timer != null)
                        {
                            timer.Stop();
                        }
                        if (Dialog != null)
                        {
                            Dialog.Dismiss();
                        }
                        // StopAndSaveRecording nulls both timer and recorder, so ReleaseObject
                        // runs afterwards only if the save returns normally, and then it finds
                        // little left to release.
                        Task.Run(async () => { await StopAndSaveRecording(Convert.ToInt32(Enumeration.DictationRecordStatus.Completed)); ReleaseObject(); });
                    }
                    else
                    {
                        if (timer != null)
                        {
                            timer.Stop();
                        }
                        // Because this also runs after Cancel, a canceled session with a recorder
                        // meets OnDestroyView's condition for the save-or-discard prompt.
                        isRecordingPaused = true;
                    }
                    if (SuperBillRecordstartButton != null)
                    {
                        SuperBillRecordstartButton.SetImageResource(Resource.Drawable.ic_play_arrow_black_24dp);
                    }
                }
            });
        }

        /// <summary>
        /// On API levels above 23, a canceled session that was recording or paused gets a prompt to
        /// save or discard. In other cases on those levels, nothing is released here. On API 23 and
        /// below, the recorder and timer are released without saving.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if ((int)Android.OS.Build.VERSION.SdkInt > 23)
            {
                if ((isRecording == true || isRecordingPaused == true) && IsRecordingCanceled == true)
                {
                    AlertDialog alertDialog = new AlertDialog.Builder(_thisActivity).Create();
                    alertDialog.SetTitle("Info");
                    alertDialog.SetCancelable(false);
                    alertDialog.SetCanceledOnTouchOutside(false);
                    alertDialog.SetMessage("Dictation was paused due to interruption.Do you want to save and exit.");
                    alertDialog.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                    alertDialog.SetButton("OK", (c, ev) =>
                    {
                        // Saves with the Completed status on a background thread; the dialog
                        // fragment's view is already gone, so StopAndSaveRecording's null checks
                        // guard the widget updates.
                        Task.Run(async () => { await StopAndSaveRecording(Convert.ToInt32(Enumeration.DictationRecordStatus.Completed)); });
                    });
                    alertDialog.SetButton2("CANCEL", (c, ev) =>
                    {
                        ReleaseObject();
                    });
                    alertDialog.Show();
                }
            }
            else
            {
                ReleaseObject();
            }
            _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// Stops and releases the timer and recorder without saving; the recorded file is left on
        /// disk. Nulling each field makes repeat calls do nothing.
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
