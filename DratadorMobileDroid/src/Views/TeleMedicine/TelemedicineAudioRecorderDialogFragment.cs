/*
 * Runs the bottom sheet where a user records, pauses, saves, submits or deletes an audio dictation
 * for a past telemedicine appointment. The recorder and its isRecording, isRecordingPaused,
 * recorder and SubmitButton state live on the TelemedicinePastAppointmentFragment passed in. A tap
 * on the record button checks the user's roles, calls that fragment's StartRecorder, then switches
 * this sheet between a recording look (pause icon, running clock, cycling wave images) and a
 * paused look. Submit and delete pause a running recording, open a modal confirm, and then either
 * hand off to the fragment or resume as before using wasRecordingBeforeDialog. A
 * System.Timers.Timer drives the hrs/min/sec clock and a Handler loop swaps wave frames every 100
 * ms; OnDestroyView stops both.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using timer = System.Timers;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    public class TelemedicineAudioRecorderDialogFragment : BottomSheetDialogFragment
    {
        //variables
        ImageView DictationRecord, DictationSubmitBtn, DictationDeleteBtn;
        LinearLayout DictationRecordView;
        TextView DictationSaveBtn, dictationWindowClose, DictationSubmitText;
        /// <summary>
        /// Elapsed clock shown in dictationTimings. Timer_Elapsed carries seconds into minutes and
        /// minutes into hours. Only the save path sets these back to zero, so after a pause the
        /// clock carries on from the last shown value.
        /// </summary>
        int hrs = 0, min = 0, sec = 0;
        /// <summary>
        /// Rebuilt by StartTimer each time recording starts and set to null by ReleasingObjects,
        /// which is why every use checks it for null first.
        /// </summary>
        timer.Timer timer;
        MainActivity _thisActivity;
        TextView dictationTimings;
        Dialog DictationSubmitDialog, DictationDeleteDialog;
        ImageView DictationRecordAnimation;
        View DictationRecordAnimationView;
        /// <summary>
        /// The eight wave frames that LoadAudioWaveAnimatingImages shows in turn, at indexes 0 to
        /// 7.
        /// </summary>
        int[] DictationRecordAnimationArray;
        Handler LoadAudioWaveAnimatingImageHandler;
        TelemedicinePastAppointmentFragment _telemedicinePastAppointmentFragment;
        TeleMedicineViewModel _teleMedicineViewModel;
        /// <summary>
        /// Index of the next frame to show. endIndex is the last valid index of the eight-frame
        /// array, and the loop wraps back to 0 once currentIndex passes it.
        /// </summary>
        int? currentIndex = 0;
        int endIndex = 7;
        TelMedScheduleDetails _pastAppointment;
        /// <summary>
        /// Captured when a submit or delete confirm opens. Cancel then resumes the recorder only if
        /// it was running at that moment, and leaves an already paused recording paused.
        /// </summary>
        bool wasRecordingBeforeDialog;

        /// <summary>
        /// Marks the appointment as the view model's TelMedSelectedPatientDetial as soon as the
        /// sheet is constructed, before any of its views exist.
        /// </summary>
        public TelemedicineAudioRecorderDialogFragment(TelemedicinePastAppointmentFragment _fragment, TeleMedicineViewModel teleMedicineViewModel, TelMedScheduleDetails pastAppointment)
        {
            _telemedicinePastAppointmentFragment = _fragment;
            _teleMedicineViewModel = teleMedicineViewModel;
            _pastAppointment = pastAppointment;
            _teleMedicineViewModel.TelMedSelectedPatientDetial = _pastAppointment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.TelemedicineDictationRecorderLayout, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = this.Activity as MainActivity;
            try
            {
                dictationTimings = view.FindViewById<TextView>(Resource.Id.telemedicine_record_date_time_text_id);
                dictationWindowClose = view.FindViewById<TextView>(Resource.Id.backLayoutArrowText_id);
                DictationRecord = view.FindViewById<ImageView>(Resource.Id.dictation_record_view_id);
                DictationSubmitBtn = view.FindViewById<ImageView>(Resource.Id.telemedicine_record_submit_btn_id);
                DictationDeleteBtn = view.FindViewById<ImageView>(Resource.Id.telemedicine_record_delete_btn_id);
                DictationSaveBtn = view.FindViewById<TextView>(Resource.Id.telemedicine_record_save_btn_id);
                DictationSubmitText = view.FindViewById<TextView>(Resource.Id.telemedicine_record_header_submit_text_id);
                DictationRecordView = view.FindViewById<LinearLayout>(Resource.Id.bottomSheetDictationRecordViewGrid);
                DictationRecordAnimation = view.FindViewById<ImageView>(Resource.Id.dictation_recod_animation_id);
                DictationRecordAnimationView = view.FindViewById<View>(Resource.Id.dictation_record_view_grid_id);
                // Each handler is removed before it is added, so running this setup again never
                // attaches a second copy that would fire twice per tap.
                DictationRecord.Click -= DictationRecord_Click;
                DictationRecord.Click += DictationRecord_Click;
                DictationSubmitBtn.Click -= DictationSubmitBtn_Click;
                DictationSubmitBtn.Click += DictationSubmitBtn_Click;
                dictationWindowClose.Click -= DictationWindowClose_Click;
                dictationWindowClose.Click += DictationWindowClose_Click;
                DictationDeleteBtn.Click -= DictationDeleteBtn_Click;
                DictationDeleteBtn.Click += DictationDeleteBtn_Click;
                DictationSaveBtn.Click -= DictationSaveBtn_Click;
                DictationSaveBtn.Click += DictationSaveBtn_Click;
                DictationSubmitText.Click -= DictationSubmitText_Click;
                DictationSubmitText.Click += DictationSubmitText_Click;
                // Back and outside taps cannot close the sheet. Inside it, only the close arrow
                // and the submit and delete flows call Dismiss.
                Dialog.SetCanceledOnTouchOutside(false);
                Dialog.SetCancelable(false);

                // Saving a recording sets SubmitButton on the fragment, so a sheet opened
                // afterwards shows the submit text straight away.
                if (_telemedicinePastAppointmentFragment.SubmitButton == true)
                    DictationSubmitText.Visibility = ViewStates.Visible;

                DictationRecordAnimationArray = new int[]
                {
                    Resource.Drawable.ic_dictation_wave_1, Resource.Drawable.ic_dictation_wave_2,
                    Resource.Drawable.ic_dictation_wave_3,Resource.Drawable.ic_dictation_wave_4,
                    Resource.Drawable.ic_dictation_wave_5,Resource.Drawable.ic_dictation_wave_6,
                    Resource.Drawable.ic_dictation_wave_7,Resource.Drawable.ic_dictation_wave_8
                };
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        //record or pause for play
        void DictationRecord_Click(object sender, EventArgs e)
        {
            try
            {
                // Only users holding at least one role whose id is 2, 34, 1 or 56 may dictate.
                // Count() > 0 means a single match is enough; anyone else gets a toast and nothing
                // starts.
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(2) ||
                                s.RoleId.Equals(34) ||
                                s.RoleId.Equals(1) ||
                                s.RoleId.Equals(56)
               ).Count() > 0)

                {
                    _teleMedicineViewModel.DictationTypeId = 2;
                    // The view switch has to come after StartRecorder, because it reads the
                    // fragment's isRecording and recorder to decide which look to show.
                    _telemedicinePastAppointmentFragment.StartRecorder();
                    EnableingRecorderViewsInAudioRecordBottomSheet();
                }
                else
                {
                    _thisActivity.RunOnUiThread(() => { Toast.MakeText(_thisActivity, "Dictation is Not Permitted...!!!", ToastLength.Long).Show(); });
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Picks the sheet's look from the fragment's state. If it is recording, or has no recorder
        /// object yet, the sheet gets the recording look: a new one-second timer and the wave loop.
        /// Otherwise the timer stops, the record icon goes back to its idle image and the wave loop
        /// stops. Both branches show save, submit and delete, and hide the submit text and the
        /// close arrow.
        /// </summary>
        public void EnableingRecorderViewsInAudioRecordBottomSheet()
        {
            try
            {
                dictationWindowClose.Visibility = ViewStates.Gone;
                if (_telemedicinePastAppointmentFragment.isRecording == true || _telemedicinePastAppointmentFragment.recorder == null)
                {
                    DictationRecordView.WeightSum = 3f;
                    DictationSubmitBtn.Visibility = ViewStates.Visible;
                    DictationDeleteBtn.Visibility = ViewStates.Visible;
                    DictationSaveBtn.Visibility = ViewStates.Visible;
                    DictationSubmitText.Visibility = ViewStates.Gone;
                    DictationRecord.SetImageResource(Resource.Drawable.ic_dictation_pause);
                    DictationRecordAnimationView.Visibility = ViewStates.Gone;
                    DictationRecordAnimation.Visibility = ViewStates.Visible;
                    // StartTimer creates a new instance each time, so Elapsed must be attached to
                    // that instance here. The hrs/min/sec counters are not cleared, so the
                    // displayed time continues from where it stopped.
                    StartTimer();
                    if (timer != null)
                    {
                        timer.Elapsed += Timer_Elapsed;
                        timer.Start();
                    }
                    LoadAudioWaveAnimatingImages();
                }
                else
                {
                    if (timer != null)
                        timer.Stop();
                    DictationRecordView.WeightSum = 3f;
                    DictationSubmitBtn.Visibility = ViewStates.Visible;
                    DictationDeleteBtn.Visibility = ViewStates.Visible;
                    DictationSaveBtn.Visibility = ViewStates.Visible;
                    DictationSubmitText.Visibility = ViewStates.Gone;
                    DictationRecord.SetImageResource(Resource.Drawable.ic_dictation_pressed);
                    StopAudioWaveAnimatingImages();
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Replaces timer with a new, unstarted instance that ticks every 1000 ms. The caller
        /// attaches Elapsed and starts it.
        /// </summary>
        void StartTimer()
        {
            if (timer != null)
                timer = null;
            timer = new timer.Timer();
            timer.Interval = 1000;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set, so the text update is marshalled to the UI thread. Example: at 0:59:59 a tick
        /// makes sec 60. That rolls to sec 0 and min 60, which then rolls to min 0 and hrs 1, and
        /// the label shows 1:00:00.
        /// </summary>
        void Timer_Elapsed(object sender, timer.ElapsedEventArgs e)
        {
            sec += 1;
            if (sec == 60)
            {
                min += 1;
                sec = 0;
            }
            if (min == 60)
            {
                hrs += 1;
                min = 0;
            }
            this.Activity.RunOnUiThread(() =>
            {
                dictationTimings.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
            });
        }

        /// <summary>
        /// Shows the frame at currentIndex, advances the index, and posts itself again after 100 ms
        /// on a new Handler bound to the calling thread's looper. This repeats until
        /// StopAudioWaveAnimatingImages removes the pending post. Trace: with currentIndex 7, frame
        /// eight is shown and the index becomes 8. 100 ms later 8 &gt; endIndex, so the index
        /// resets to 0 and frame one is shown. A full cycle takes 800 ms.
        /// </summary>
        void LoadAudioWaveAnimatingImages()
        {
            try
            {
                DictationRecordAnimation.SetImageResource(DictationRecordAnimationArray[currentIndex.Value]);
                currentIndex++;
                // Kept in the field so that StopAudioWaveAnimatingImages can cancel the post made
                // on it just below.
                LoadAudioWaveAnimatingImageHandler = new Handler();
                Action action = () =>
                {
                    if (currentIndex > endIndex)
                    {
                        currentIndex = 0;
                        LoadAudioWaveAnimatingImages();
                    }
                    else
                    {
                        LoadAudioWaveAnimatingImages();
                    }
                };
                LoadAudioWaveAnimatingImageHandler.PostDelayed(action, 100);
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Passing null to RemoveCallbacksAndMessages drops every pending post on the handler,
        /// which ends the loop. Resetting the index makes the next start begin at frame one.
        /// </summary>
        void StopAudioWaveAnimatingImages()
        {
            if (LoadAudioWaveAnimatingImageHandler != null)
                LoadAudioWaveAnimatingImageHandler.RemoveCallbacksAndMessages(null);
            currentIndex = 0;
        }

        void DictationSubmitBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSubmitDailogViewForUpload();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Puts the sheet back into its idle layout, stops and disposes the timer, blanks the clock
        /// text and dismisses the sheet. It then starts the fragment's DictationRecordSubmit on a
        /// thread-pool task without waiting for it to finish.
        /// </summary>
        void RecorderSubmitClick()
        {
            dictationWindowClose.Visibility = ViewStates.Visible;
            DictationRecord.Visibility = ViewStates.Visible;
            DictationRecord.SetImageResource(Resource.Drawable.ic_dictation_pressed);
            DictationSaveBtn.Visibility = ViewStates.Gone;
            DictationSubmitBtn.Visibility = ViewStates.Gone;
            DictationDeleteBtn.Visibility = ViewStates.Gone;
            DictationSubmitText.Visibility = ViewStates.Gone;
            DictationRecordAnimationView.Visibility = ViewStates.Visible;
            DictationRecordAnimation.Visibility = ViewStates.Gone;
            ReleasingObjects();
            dictationTimings.Text = "0:00:00";
            Dismiss();
            Task.Run(async () =>
                await _telemedicinePastAppointmentFragment.DictationRecordSubmit());
        }

        /// <summary>
        /// Freezes a live recording before asking for confirmation: the timer, recorder and wave
        /// loop are paused and isRecording is cleared. A recording that is already paused is left
        /// as it is. The dialog ignores back and outside taps, so the user has to choose one of its
        /// two buttons.
        /// </summary>
        void ShowSubmitDailogViewForUpload()
        {
            try
            {
                DictationSubmitDialog = new Dialog(this.Activity);
                // This must be read before isRecording is cleared below. Read afterwards it would
                // always be false, and Cancel would never resume the recording.
                wasRecordingBeforeDialog = _telemedicinePastAppointmentFragment.isRecording;
                if (_telemedicinePastAppointmentFragment.isRecording || _telemedicinePastAppointmentFragment.isRecordingPaused)
                {
                    if (_telemedicinePastAppointmentFragment.recorder != null)
                    {
                        if (timer != null)
                            timer.Stop();
                        _telemedicinePastAppointmentFragment.recorder.Pause();
                        _telemedicinePastAppointmentFragment.isRecording = false;
                        StopAudioWaveAnimatingImages();
                    }
                }
                DictationSubmitDialog.SetContentView(Resource.Layout.DictationRecorderSubmitDailogView);
                DictationSubmitDialog.SetCancelable(false);
                DictationSubmitDialog.SetCanceledOnTouchOutside(false);
                var DictationRecordSubmitText = DictationSubmitDialog.FindViewById<TextView>(Resource.Id.dictation_recorder_submit_audioBtn_id);
                var DictationRecordCancelBtn = DictationSubmitDialog.FindViewById<TextView>(Resource.Id.dictation_recorder_cancel_audioBtn_id);
                DictationRecordSubmitText.Click -= DictationRecorderAudioSubmitText_Click;
                DictationRecordSubmitText.Click += DictationRecorderAudioSubmitText_Click;
                DictationRecordCancelBtn.Click -= DictationRecorderCancelBtn_Click;
                DictationRecordCancelBtn.Click += DictationRecorderCancelBtn_Click;
                DictationSubmitDialog.Show();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        void DictationRecorderAudioSubmitText_Click(object sender, EventArgs e)
        {
            try
            {
                // Both recording flags on the fragment are cleared before RecorderSubmitClick
                // hands off to DictationRecordSubmit.
                _telemedicinePastAppointmentFragment.isRecording = false;
                _telemedicinePastAppointmentFragment.isRecordingPaused = false;
                RecorderSubmitClick();
                DictationSubmitDialog.Dismiss();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Undoes the pause made when the dialog opened, but only if a recording was running then.
        /// The same timer instance restarts, so the clock continues from its stopped value. The
        /// recorder, pause icon, isRecording flag and wave loop are restored as well.
        /// </summary>
        void DictationRecorderCancelBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DictationSubmitDialog.Dismiss();
                if (!wasRecordingBeforeDialog)
                    return;
                if (timer != null)
                    timer.Start();
                _telemedicinePastAppointmentFragment.recorder.Resume();
                DictationRecord.SetImageResource(Resource.Drawable.ic_dictation_pause);
                _telemedicinePastAppointmentFragment.isRecording = true;
                LoadAudioWaveAnimatingImages();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Stops, disposes and nulls the timer. Once timer is null, further calls do nothing. The
        /// hrs/min/sec counters are left untouched.
        /// </summary>
        void ReleasingObjects()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Dismisses the sheet without touching the recorder or the timer. The close arrow is
        /// hidden once recording starts and shown again only after save or submit.
        /// </summary>
        void DictationWindowClose_Click(object sender, EventArgs e)
        {
            Dialog.Dismiss();
        }
        void DictationDeleteBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ShowDeleteDailogView();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Follows the same pause-and-confirm steps as the upload dialog, except the delete confirm
        /// appears only when the fragment reports a recording that is running or paused. With
        /// neither, tapping delete does nothing.
        /// </summary>
        void ShowDeleteDailogView()
        {
            try
            {
                DictationDeleteDialog = new Dialog(this.Activity);
                wasRecordingBeforeDialog = _telemedicinePastAppointmentFragment.isRecording;
                if (_telemedicinePastAppointmentFragment.isRecording || _telemedicinePastAppointmentFragment.isRecordingPaused)
                {
                    if (_telemedicinePastAppointmentFragment.isRecording || _telemedicinePastAppointmentFragment.isRecordingPaused)
                    {
                        if (_telemedicinePastAppointmentFragment.recorder != null)
                        {
                            if (timer != null)
                                timer.Stop();
                            _telemedicinePastAppointmentFragment.recorder.Pause();
                            _telemedicinePastAppointmentFragment.isRecording = false;
                            StopAudioWaveAnimatingImages();
                        }
                    }
                    DictationDeleteDialog.SetContentView(Resource.Layout.DictationRecorderDeleteDailogView);
                    DictationDeleteDialog.SetCancelable(false);
                    DictationDeleteDialog.SetCanceledOnTouchOutside(false);
                    var DictationRecordDeleteSubmitText = DictationDeleteDialog.FindViewById<TextView>(Resource.Id.dictation_recorder_delete_submit_audioBtn_id);
                    var DictationRecordCancelBtn = DictationDeleteDialog.FindViewById<TextView>(Resource.Id.dictation_recorder_delete_cancel_audioBtn_id);
                    DictationRecordDeleteSubmitText.Click -= DictationRecorderDeleteAudioSubmitText_Click;
                    DictationRecordDeleteSubmitText.Click += DictationRecorderDeleteAudioSubmitText_Click;
                    DictationRecordCancelBtn.Click -= DictationRecorderDeleteCancelBtn_Click;
                    DictationRecordCancelBtn.Click += DictationRecorderDeleteCancelBtn_Click;
                    DictationDeleteDialog.Show();
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        void DictationRecorderDeleteAudioSubmitText_Click(object sender, EventArgs e)
        {
            DeleteDictation();
            DictationDeleteDialog.Dismiss();
        }


        void DictationRecorderDeleteCancelBtn_Click(object sender, EventArgs e)
        {
            DictationDeleteDialog.Dismiss();
            if (!wasRecordingBeforeDialog)
                return;
            if (timer != null)
                timer.Start();
            _telemedicinePastAppointmentFragment.recorder.Resume();
            DictationRecord.SetImageResource(Resource.Drawable.ic_dictation_pause);
            _telemedicinePastAppointmentFragment.isRecording = true;
            LoadAudioWaveAnimatingImages();
        }

        /// <summary>
        /// Has the fragment release its recording objects through ReleaseObject, frees the timer
        /// and closes the sheet. The caller dismisses the delete confirm afterwards.
        /// </summary>
        void DeleteDictation()
        {
            try
            {
                _telemedicinePastAppointmentFragment.ReleaseObject();
                ReleasingObjects();
                Dismiss();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Switches to the saved layout, where the record button, the close arrow and the submit
        /// text remain. It sets the fragment's SubmitButton so a reopened sheet shows the submit
        /// text, frees the timer and zeroes the clock. It then starts DictationRecordSave on a
        /// thread-pool task without waiting for it.
        /// </summary>
        void DictationSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DictationSaveBtn.Visibility = ViewStates.Gone;
                dictationWindowClose.Visibility = ViewStates.Visible;
                DictationSubmitBtn.Visibility = ViewStates.Gone;
                DictationDeleteBtn.Visibility = ViewStates.Gone;
                DictationSubmitText.Visibility = ViewStates.Visible;
                DictationRecord.SetImageResource(Resource.Drawable.ic_dictation_pressed);
                DictationRecordAnimationView.Visibility = ViewStates.Visible;
                DictationRecordAnimation.Visibility = ViewStates.Gone;
                _telemedicinePastAppointmentFragment.SubmitButton = true;
                ReleasingObjects();
                hrs = min = sec = 0;
                dictationTimings.Text = "0:00:00";
                Task.Run(async () =>
                    await _telemedicinePastAppointmentFragment.DictationRecordSave());
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        void DictationSubmitText_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSubmitDailogView();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Confirm dialog for a dictation that has already been saved. Unlike the upload dialog, it
        /// leaves the recorder and timer state alone before it is shown.
        /// </summary>
        void ShowSubmitDailogView()
        {
            try
            {
                DictationSubmitDialog = new Dialog(this.Activity);
                DictationSubmitDialog.SetContentView(Resource.Layout.DictationRecorderReSubmitDailogView);
                DictationSubmitDialog.SetCancelable(false);
                DictationSubmitDialog.SetCanceledOnTouchOutside(false);
                var DictationRecordSubmitText = DictationSubmitDialog.FindViewById<TextView>(Resource.Id.dictation_recorder_submit_contentBtn_id);
                var DictationRecordCancelBtn = DictationSubmitDialog.FindViewById<TextView>(Resource.Id.dictation_recorder_cancel_contentBtn_id);
                DictationRecordSubmitText.Click -= DictationRecordSubmitText_Click;
                DictationRecordSubmitText.Click += DictationRecordSubmitText_Click;
                DictationRecordCancelBtn.Click -= DictationCancelBtn_Click;
                DictationRecordCancelBtn.Click += DictationCancelBtn_Click;
                DictationSubmitDialog.Show();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        void DictationCancelBtn_Click(object sender, EventArgs e)
        {
            DictationSubmitDialog.Dismiss();
        }

        /// <summary>
        /// Submits through the fragment's DictationSubmitMethod, then frees the timer and closes
        /// both the confirm dialog and the sheet.
        /// </summary>
        void DictationRecordSubmitText_Click(object sender, EventArgs e)
        {
            try
            {
                _telemedicinePastAppointmentFragment.DictationSubmitMethod();
                ReleasingObjects();
                DictationSubmitDialog.Dismiss();
                Dismiss();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Stops the timer and removes the pending wave post, so neither a tick nor a frame
        /// callback reaches views after they are destroyed. It then clears the shared
        /// IsPdfDocumentLoaded flag in Common.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ReleasingObjects();
            StopAudioWaveAnimatingImages();
            Droid.Utility.Common.IsPdfDocumentLoaded = false;
        }
    }
}
