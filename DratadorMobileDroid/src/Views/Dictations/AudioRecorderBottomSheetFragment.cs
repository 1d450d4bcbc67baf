/*
 * Runs a bottom-sheet dictation recorder. A mic button starts, pauses and resumes a MediaRecorder
 * that writes an AAC file into the dictation folder, while a one-second timer updates the
 * elapsed-time label and a Handler loop cycles eight waveform frames. Save, submit and delete
 * pause the recording and go through confirmation dialogs; save and submit both end in
 * StopAndSaveRecording, which stops the recorder, sends the file as Base64 with an in-progress or
 * completed status, and resets the host DictationFragment through EnableDisableDictationControls.
 * The isRecording and isRecordingPaused flags, the recorder and the timer are shared state that
 * the handlers check before acting, and DictationViewModel must be set before the view is created.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    public class AudioRecorderBottomSheetFragment : BottomSheetDialogFragment
    {
        #region declarations
        /// <summary>
        /// Host screen whose record buttons, photo strip and submit button are reset from here;
        /// every use is guarded by a null check, so the sheet also works without a host fragment.
        /// </summary>
        DictationFragment _dictationFragment;
        ImageView DictationRecord;
        ImageView DictationSubmitBtn;
        ImageView DictationDeleteBtn;
        LinearLayout DictationRecordView;
        TextView DictationSaveBtn;
        TextView dictationWindowClose;
        TextView DictationSubmitText;
        /// <summary>
        /// Elapsed recording time advanced by Timer_Elapsed; only EnableDisableDictationControls
        /// sets these back to zero.
        /// </summary>
        int hrs, min, sec;
        /// <summary>
        /// Created unstarted by StartTimer, started in PlayRecord, stopped on pause and disposed
        /// and nulled by ReleasingObjects, so callers null-check it first.
        /// </summary>
        System.Timers.Timer timer;
        TextView dictationTimings;
        Dialog DictationDeleteDialog;
        ImageView DictationRecordAnimation;
        View DictationRecordAnimationView;
        /// <summary>
        /// Eight drawable ids that LoadAudioWaveAnimatingImages shows in turn, indexed 0 through 7.
        /// </summary>
        int[] DictationRecordAnimationArray;
        /// <summary>
        /// Holds the handler of the latest animation step; because each step posts its single
        /// callback on the handler it has just created, removing callbacks from this one stops the
        /// loop.
        /// </summary>
        Handler LoadAudioWaveAnimatingImageHandler;
        /// <summary>
        /// Index of the next waveform frame to show; it goes past endIndex by one before the posted
        /// callback wraps it to 0.
        /// </summary>
        int? currentIndex = 0;
        /// <summary>
        /// Last valid index of DictationRecordAnimationArray.
        /// </summary>
        int endIndex = 7;
        MainActivity _thisActivity;
        DictationMenuViewFragment _dictationMenuViewFragment;
        DictationMenuViewModel _dictationMenuViewModel;
        DictationListViewModel _dictationListViewModel;
        /// <summary>
        /// Null when no recording session exists; StartRecorder uses that to choose between
        /// creating a new recording and resuming the current one.
        /// </summary>
        public MediaRecorder recorder;
        /// <summary>
        /// True only while audio is actually being captured; it is cleared whenever the recorder is
        /// paused for a dialog or a toggle.
        /// </summary>
        public bool isRecording;
        /// <summary>
        /// Set when the mic button pauses the recorder; with isRecording it marks an open session,
        /// which the delete, save and OnPause paths check.
        /// </summary>
        public bool isRecordingPaused;
        string recordingFileName = string.Empty;
        /// <summary>
        /// Path of the file the current recorder writes to; StopAndSaveRecording reads it back for
        /// upload.
        /// </summary>
        string fullFilePath;
        string folderPath = FileAccessHelper.GetDictationFolderPath();
        /// <summary>
        /// Set before and after a save and compared case-insensitively by
        /// DictationSubmitSuccessAlert to decide whether to show the success dialog.
        /// </summary>
        string dictationStatus;
        public string currentPlayingFileName;
        /// <summary>
        /// Static, so each call to LoadDialogProgressBar replaces the dialog that every instance
        /// shows and dismisses.
        /// </summary>
        public static AlertDialog DictationDialogUploadProgressBar;
        /// <summary>
        /// Photos sent with the audio on save; cleared on the UI thread in
        /// EnableDisableDictationControls after each save attempt.
        /// </summary>
        public List<Dratador.Mobile.Core.Model.Attachment> DictationPhotosList = new List<Core.Model.Attachment>();
        private DictationViewModel _dictationViewModel;

        /// <summary>
        /// The fragments and view models may be null; the list view model, when present, takes
        /// precedence over DictationViewModel for saving.
        /// </summary>
        public AudioRecorderBottomSheetFragment(DictationFragment dictationFragment, DictationMenuViewFragment dictationMenuViewFragment, DictationMenuViewModel dictationMenuViewModel, DictationListViewModel dictationListViewModel)
        {
            _dictationFragment = dictationFragment;
            _dictationMenuViewModel = dictationMenuViewModel;
            _dictationMenuViewFragment = dictationMenuViewFragment;
            _dictationListViewModel = dictationListViewModel;
        }

        /// <summary>
        /// Must be assigned before OnViewCreated runs, because that method reads its
        /// Parameters.Schedule without a null check.
        /// </summary>
        public DictationViewModel DictationViewModel
        {
            get
            {
                return _dictationViewModel;
            }
            set
            {
                _dictationViewModel = value;
            }
        }
        #endregion

        #region override methods
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style is set on attach, before the dialog is built, so the theme takes effect
            // for this sheet.
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.AppTheme_DialogWhenLarge);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.audiorecorderview, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The activity is cached because background save tasks use it to get back to the UI
            // thread after the fragment may already be dismissed.
            _thisActivity = Activity as MainActivity;
            try
            {
                dictationTimings = view.FindViewById<TextView>(Resource.Id.dictationTimings);
                var dictationLeftTimings = view.FindViewById<TextView>(Resource.Id.dictationLeftTimings);
                dictationWindowClose = view.FindViewById<TextView>(Resource.Id.dictationWindowClose);
                DictationRecord = view.FindViewById<ImageView>(Resource.Id.dictationRecord);
                DictationSubmitBtn = view.FindViewById<ImageView>(Resource.Id.dictationSubmitBtn);
                DictationDeleteBtn = view.FindViewById<ImageView>(Resource.Id.dictationDeleteBtn);
                DictationSaveBtn = view.FindViewById<TextView>(Resource.Id.dictationSaveBtn);
                DictationSubmitText = view.FindViewById<TextView>(Resource.Id.dictationSubmitText);
                DictationRecordView = view.FindViewById<LinearLayout>(Resource.Id.dictationRecordView);
                DictationRecordAnimation = view.FindViewById<ImageView>(Resource.Id.dictationRecordAnimation);
                DictationRecordAnimationView = view.FindViewById<View>(Resource.Id.dictationRecordAnimationView);

                // Each handler is removed before it is added, so recreating the view never
                // attaches the same handler twice.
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
                // Back presses and outside touches do not close the sheet, so it closes only
                // through the close, delete, submit, save and pause paths in this class.
                Dialog.SetCanceledOnTouchOutside(false);
                Dialog.SetCancelable(false);


                DictationRecordAnimationArray = new int[8] {Resource.Drawable.c_01,Resource.Drawable.c_02,
                Resource.Drawable.c_03,Resource.Drawable.c_04,Resource.Drawable.c_05,Resource.Drawable.c_06,
                Resource.Drawable.c_07,Resource.Drawable.c_08};

                // A schedule whose dictation is already in progress has saved audio, so the text
                // action for submitting that saved dictation is offered at once.
                if (_dictationViewModel.Parameters.Schedule.DictationStatusId == Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.InProgress))
                {
                    DictationSubmitText.Visibility = ViewStates.Visible;
                }
                // The upload progress dialog is built now and only shown later from
                // StopAndSaveRecording.
                LoadDialogProgressBar();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }
        #endregion

        #region dialog process bar loading
        /// <summary>
        /// The dialog cannot be cancelled, so it stays up until EnableDisableDictationControls
        /// dismisses it.
        /// </summary>
        private void LoadDialogProgressBar()
        {
            var builder = new AlertDialog.Builder(Activity);
            builder.SetCancelable(false);
            builder.SetView(Resource.Layout.uploadprogressbar);
            DictationDialogUploadProgressBar = builder.Create();
        }
        #endregion

        #region dictation submit text event 
        /// <summary>
        /// Opens the submit dialog in non-upload mode, which submits the already saved dictation
        /// instead of a new recording.
        /// </summary>
        private void DictationSubmitText_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSubmitDailogView();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);

            }

        }
        #endregion

        #region dictation save button onclick and methods
        /// <summary>
        /// Puts the sheet back into its idle layout and stops the timer first, then saves on a
        /// background thread so the UI is not blocked by the file read and upload.
        /// </summary>
        private void DictationSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DictationSaveBtn.Visibility = ViewStates.Gone;
                dictationWindowClose.Visibility = ViewStates.Visible;
                DictationSubmitBtn.Visibility = ViewStates.Gone;
                DictationDeleteBtn.Visibility = ViewStates.Gone;
                DictationSubmitText.Visibility = ViewStates.Visible;
                DictationRecord.SetImageResource(Resource.Drawable.mic_on);
                DictationRecordAnimationView.Visibility = ViewStates.Visible;
                DictationRecordAnimation.Visibility = ViewStates.Gone;
                if (_dictationFragment != null)
                {
                    _dictationFragment.SubmitButton.Visibility = ViewStates.Visible;
                }
                ReleasingObjects();
                // The counters themselves are not reset here; the label is reset, and
                // EnableDisableDictationControls zeroes hrs, min and sec once the save finishes.
                dictationTimings.Text = "0:00:00";
                Task.Run(async () =>
                {
                    await DictationRecordSave();
                });
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Saves the current recording with the in-progress status and then shows the host's submit
        /// button again on the UI thread, since this runs off it.
        /// </summary>
        public async System.Threading.Tasks.Task DictationRecordSave()
        {
            dictationStatus = "in progress";
            await StopAndSaveRecording((int)Core.Utility.Enumeration.DictationRecordStatus.InProgress);
            if (_dictationFragment != null)
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    _dictationFragment.SubmitButton.Visibility = ViewStates.Visible;
                });
            }
        }
        #endregion

        #region delete button onclick and methods
        private void DictationDeleteBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ShowDeleteDailogView();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Does nothing unless a session is open. If so, it pauses capture before asking for
        /// confirmation, clearing isRecording but leaving isRecordingPaused as it was, so the
        /// cancel handler can tell whether to resume.
        /// </summary>
        private void ShowDeleteDailogView()
        {
            try
            {
                DictationDeleteDialog = new Dialog(Activity);
                if (isRecording || isRecordingPaused)
                {
                    // Repeats the outer condition, so it is always true at this point.
                    if (isRecording || isRecordingPaused)
                    {
                        if (recorder != null)
                        {
                            if (timer != null)
                                timer.Stop();

                            recorder.Pause();
                            isRecording = false;
                            StopAudioWaveAnimatingImages();
                        }
                    }
                    DictationDeleteDialog.SetContentView(Resource.Layout.dictationrecordedaudiodeletealert);
                    DictationDeleteDialog.SetCancelable(false);
                    DictationDeleteDialog.SetCanceledOnTouchOutside(false);
                    // The cast to View lets the same Click event pattern be used on this control.
                    var DictationRecorderDeleteAudioSubmitText = (View)DictationDeleteDialog.FindViewById<TextView>(Resource.Id.dictationRecorderDeleteAudioSubmitText);
                    var DictationRecorderDeleteCancelBtn = DictationDeleteDialog.FindViewById<TextView>(Resource.Id.dictationRecorderDeleteCancelBtn);

                    DictationRecorderDeleteAudioSubmitText.Click -= DictationRecorderDeleteAudioSubmitText_Click;
                    DictationRecorderDeleteAudioSubmitText.Click += DictationRecorderDeleteAudioSubmitText_Click;

                    DictationRecorderDeleteCancelBtn.Click -= DictationRecorderDeleteCancelBtn_Click;
                    DictationRecorderDeleteCancelBtn.Click += DictationRecorderDeleteCancelBtn_Click;
                    DictationDeleteDialog.Show();
                }
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        void DictationRecorderDeleteAudioSubmitText_Click(object sender, EventArgs e)
        {
            DeleteDictation();
            DictationDeleteDialog.Dismiss();
        }

        /// <summary>
        /// Resumes only when the session was live before the dialog: if the user had already paused
        /// with the mic button, isRecordingPaused is still true and the recording stays paused.
        /// </summary>
        void DictationRecorderDeleteCancelBtn_Click(object sender, EventArgs e)
        {
            DictationDeleteDialog.Dismiss();
            if (!isRecordingPaused)
            {
                if(timer!= null)
                timer.Start();
                recorder.Resume();
                isRecording = true;
                DictationRecord.SetImageResource(Resource.Drawable.mic_press);
                LoadAudioWaveAnimatingImages();
            }
        }

        /// <summary>
        /// Clears both flags, stops and disposes the timer, then stops and releases the recorder
        /// before closing the sheet; nothing is uploaded on this path.
        /// </summary>
        void DeleteDictation()
        {
            try
            {
                isRecording = false;
                isRecordingPaused = false;
                ReleasingObjects();
                LocalReleaseObject();
                this.Dismiss();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }
        #endregion

        #region dictation window close button onclick
        private void DictationWindowClose_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }
        #endregion

        #region dictation submit button event and methods
        /// <summary>
        /// Pauses an active recording and asks for confirmation through the upload dialog in submit
        /// mode.
        /// </summary>
        private void DictationSubmitBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSubmitDailogViewForUpload();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Resets the sheet to its idle layout and closes it before the background task runs, so
        /// the save uses the cached activity and not this fragment's Activity.
        /// </summary>
        void RecorderSubmitClick()
        {
            dictationWindowClose.Visibility = ViewStates.Visible;
            DictationRecord.Visibility = ViewStates.Visible;
            DictationRecord.SetImageResource(Resource.Drawable.mic_on);
            DictationSaveBtn.Visibility = ViewStates.Gone;
            DictationSubmitBtn.Visibility = ViewStates.Gone;
            DictationDeleteBtn.Visibility = ViewStates.Gone;
            DictationSubmitText.Visibility = ViewStates.Gone;
            DictationRecordAnimationView.Visibility = ViewStates.Visible;
            DictationRecordAnimation.Visibility = ViewStates.Gone;
            ReleasingObjects();
            dictationTimings.Text = "0:00:00";
            Dismiss();
            Task.Run(async () => {
                await DictationRecordSubmit();
            });
        }
        #region submit record logic 
        /// <summary>
        /// Sets a mixed-case status string; DictationSubmitSuccessAlert lowercases it, so
        /// "Dictation Completed" still matches "dictation completed".
        /// </summary>
        public async System.Threading.Tasks.Task DictationRecordSubmit()
        {
            dictationStatus = "Dictation Completed";
            await StopAndSaveRecording((int)Core.Utility.Enumeration.DictationRecordStatus.DictationCompleted);
        }

        /// <summary>
        /// Shared end of the save and submit paths. It stores the host's photo list, shows the
        /// progress dialog, stops the timer and, when a recorder exists, stops and releases it,
        /// reads the whole file as Base64 and saves it with StatusId. It then flags the dictation
        /// list for reload, refreshes the menu count and resets the controls.
        /// </summary>
        protected async System.Threading.Tasks.Task StopAndSaveRecording(int StatusId)
        {
            try
            {
                if (_dictationFragment != null)
                {
                    _dictationFragment.SaveDictationPhotoList();
                }

                // This method runs on a background task, so showing the dialog has to be posted to
                // the UI thread.
                _thisActivity.RunOnUiThread(() =>
                {
                    DictationDialogUploadProgressBar.Show();
                });
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                if (recorder != null)
                {
                    // The recorder must be stopped and released before the file is read, so the
                    // container is finished and the file is complete on disk.
                    recorder.Stop();
                    recorder.Release();
                    recorder = null;
                    isRecording = false;
                    isRecordingPaused = false;
                    string audioStr = System.Convert.ToBase64String(File.ReadAllBytes(fullFilePath));
                    Core.Model.Dictation dictationResult;
                    // When a list view model was passed in, it performs the save instead of
                    // DictationViewModel.
                    if (_dictationListViewModel != null)
                    {
                        dictationResult = await _dictationListViewModel.SaveDictation(audioStr, StatusId, fullFilePath, recordingFileName, DictationPhotosList);
                    }
                    else
                    {
                        dictationResult = await DictationViewModel.SaveDictation(audioStr, StatusId, fullFilePath, recordingFileName, DictationPhotosList);
                    }

                    // Static flag read elsewhere to know that the dictation list changed.
                    Core.Utility.Constants.IsDictationListReload = true;
                    if (_dictationMenuViewModel != null)
                    {
                       await _dictationMenuViewModel.GetDictationsCount();
                        _dictationMenuViewFragment.BindDictationCount();
                    }

                    // Only a response with a header and a Success status code updates
                    // dictationStatus from the returned StatusId and may show the success alert;
                    // any other result or an exception only resets the controls.
                    if (dictationResult != null && dictationResult.Header != null && dictationResult.Header.StatusCode == (int)HttpStatusCodes.Success)
                    {
                        if (dictationResult.StatusId == Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.DictationCompleted))
                            dictationStatus = "dictation completed";
                        else if (dictationResult.StatusId == Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.InProgress))
                            dictationStatus = "in progress";

                        EnableDisableDictationControls();
                        DictationSubmitSuccessAlert();
                    }
                    else
                    {
                        EnableDisableDictationControls();
                    }
                }
            }

            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
                EnableDisableDictationControls();
            }

        }

        /// <summary>
        /// Everything is posted to the UI thread because callers run on background tasks. It hides
        /// the progress dialog, returns the host fragment to its starting record state, clears its
        /// photos, zeroes the elapsed-time counters and lets the screen turn off again.
        /// </summary>
        public void EnableDisableDictationControls()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    // A second post queues the dismiss behind the current UI work instead of
                    // running it inline.
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (DictationDialogUploadProgressBar != null && DictationDialogUploadProgressBar.IsShowing)
                            DictationDialogUploadProgressBar.Dismiss();
                    });
                    if (_dictationFragment != null)
                    {
                        _dictationFragment.RecordstartButton.Enabled = true;
                        _dictationFragment.txtTimer.Visibility = ViewStates.Gone;
                        _dictationFragment.RecordstopButton.Visibility = ViewStates.Gone;
                        _dictationFragment.RecordstopNContinueButton.Visibility = ViewStates.Gone;
                        _dictationFragment.RecordstartButton.SetImageResource(Resource.Drawable.record_mic_large);
                        _dictationFragment.DictationAddedPhotoList.Clear();
                        _dictationFragment.DictationMainPhotoLinearLayout.RemoveAllViews();
                        // RemoveAllViews has just emptied the layout, so this check hides it.
                        if (_dictationFragment.DictationMainPhotoLinearLayout.ChildCount <= 0)
                        {
                            _dictationFragment.DictationMainPhotoLinearLayout.Visibility = ViewStates.Gone;
                        }
                        _dictationFragment.RadialMenuLayout.Visibility = ViewStates.Visible;
                        _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
                    }
                    if (timer != null)
                        timer.Stop();
                    hrs = 0;
                    min = 0;
                    sec = 0;
                    currentPlayingFileName = null;
                    // Undoes the KeepScreenOn flag that PlayRecord sets when capture starts.
                    _thisActivity.Window.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
                    DictationPhotosList.Clear(); // clearing dictation photos when submission success
                });
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows the success dialog only for a completed dictation, compared case-insensitively; an
        /// in-progress save shows nothing.
        /// </summary>
        void DictationSubmitSuccessAlert()
        {
            try
            {
                if (!string.IsNullOrEmpty(dictationStatus) && dictationStatus.ToLower().Equals("dictation completed"))
                {
                    var ft = _thisActivity.SupportFragmentManager.BeginTransaction();
                    //invoking the dictation success alert
                    var fragment = new DictationSuccessAlertDialogFragment();
                    fragment.Show(ft, "Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }
        #endregion
        #endregion

        #region core dictationrecord onclick method
        /// <summary>
        /// Hides the activity's bottom menu, then lets only users holding at least one of the
        /// Doctor, Patient, NPP or MedicalAssistant roles record; anyone else gets a toast.
        /// </summary>
        private void DictationRecord_Click(object sender, EventArgs e)
        {
            try
            {

               
                _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
                if (Core.Utility.UserAccount.User.Roles.Where(s=>s.RoleId.Equals((int)Core.Utility.Enumeration.UserRole.Doctor
                    ) || s.RoleId.Equals((int)Core.Utility.Enumeration.UserRole.Patient
                    )|| s.RoleId.Equals((int)Core.Utility.Enumeration.UserRole.NPPRole
                    ) || s.RoleId.Equals((int)Core.Utility.Enumeration.UserRole.MedicalAssistant)).Count() > 0)
                {
                    // For procedure appointments, a new session is not started here: a surgery
                    // dictation dialog receives this sheet instead. Once a session is open, taps
                    // toggle pause and resume directly.
                    if (DictationViewModel.Parameters.Schedule.AppointmentTypeId == (int)Core.Utility.Enumeration.EpisodeAppointmentTypes.Procedure)
                    {
                       
                        if (isRecording || isRecordingPaused)
                        {
                            StartRecorder();
                            EnableingRecorderViewsInAudioRecordBottomSheet();
                        }
                        else
                        {
                            var ft = FragmentManager;
                            var fragment = new SurgeryDictationDialogFragment(_dictationFragment, DictationViewModel, audioRecorderBottomSheetFragment: this);
                            fragment.Show(ft, "Dialog Fragment");
                        }
                    }

                    else
                    {
                        // Other appointment types are tagged as plain dictations before recording
                        // starts.
                        _dictationViewModel.DictationTypeId = Convert.ToInt32(Core.Utility.Enumeration.DictationTypes.Dictation);
                        StartRecorder();
                        EnableingRecorderViewsInAudioRecordBottomSheet();

                    }
                }
                else
                {

                    _thisActivity.RunOnUiThread(() => {
                        Toast.MakeText(_thisActivity, "Dictation is Not Permitted...!!!", ToastLength.Long).Show();
                    });
                }

            }

            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }


        /// <summary>
        /// Toggles capture. While recording, it pauses only when the platform supports pausing and
        /// otherwise does nothing. While not recording, it resumes an existing recorder when
        /// pausing is supported, or starts a new recording through PlayRecord when there is no
        /// recorder. An existing recorder on a platform without pause support is left untouched.
        /// </summary>
        public void StartRecorder()
        {
            if (isRecording)
            {
                if (Utility.Common.IsVersionSupportedForPauseRecording)
                {
                    timer.Stop();
                    recorder?.Pause();
                    isRecordingPaused = true;
                    isRecording = false;
                    if (_dictationFragment != null)
                    {
                        _dictationFragment.RecordstartButton.SetImageResource(Resource.Drawable.record_mic_large);
                        _dictationFragment.RecordstopButton.Visibility = ViewStates.Gone;
                        _dictationFragment.RecordstopNContinueButton.Visibility = ViewStates.Gone;
                    }
                }
            }
            else
            {
                if (_dictationFragment != null)
                {
                    _dictationFragment.SubmitPhotosBtn.Visibility = ViewStates.Gone;
                }
                if (recorder != null)
                {
                    if (Utility.Common.IsVersionSupportedForPauseRecording)
                    {
                        recorder.Resume();
                        timer.Start();
                        isRecordingPaused = false;
                        isRecording = true;
                        if (_dictationFragment != null)
                        {
                            _dictationFragment.RecordstartButton.SetImageResource(Resource.Drawable.record_mic_large);
                        }
                    }
                }
                else
                {
                    PlayRecord();
                }
            }
        }

        /// <summary>
        /// Creates the recorder for the file name supplied by the view model. Any file already at
        /// that path is deleted first, so the recording never appends to old audio.
        /// </summary>
        void PlayRecord()
        {

            try
            {
                recordingFileName = DictationViewModel.GetRecordingFileName;
                fullFilePath = System.IO.Path.Combine(folderPath, recordingFileName);
                recorder = new MediaRecorder();
                if (File.Exists(fullFilePath))
                {
                    File.Delete(fullFilePath);
                }
                // MediaRecorder needs this order: source, then output format, then encoder and its
                // settings, then output file, then Prepare before Start.
                recorder.SetAudioSource(AudioSource.Mic);
                recorder.SetOutputFormat(OutputFormat.Mpeg4);
                recorder.SetAudioEncoder(AudioEncoder.Aac);
                // The bit rate of 10000 and sampling rate of 50000 are passed to MediaRecorder as
                // they stand.
                recorder.SetAudioEncodingBitRate(10000);
                recorder.SetAudioSamplingRate(50000);
                recorder.SetOutputFile(fullFilePath);
                recorder.Prepare();
                recorder.Start();
                // StartTimer only creates the timer; the Elapsed handler is attached to this new
                // instance and started here, so each recording has exactly one subscription.
                StartTimer();
                if (timer != null)
                {
                    timer.Elapsed += Timer_Elapsed;
                    timer.Start();
                }
                // Where recording cannot be paused, the host's start button is disabled so a
                // second start cannot be requested mid-recording.
                if (!Utility.Common.IsVersionSupportedForPauseRecording)
                {
                    if (_dictationFragment != null)
                    {
                        _dictationFragment.RecordstartButton.Enabled = false;
                    }

                }
                isRecording = true;
                if (_dictationFragment != null)
                {
                    _dictationFragment.RecordstartButton.SetImageResource(Resource.Drawable.record_mic_large);
                    _dictationFragment.RecordstopButton.Visibility = ViewStates.Gone;
                    _dictationFragment.RecordstopNContinueButton.Visibility = ViewStates.Gone;
                    _dictationFragment.SubmitButton.Visibility = ViewStates.Gone;
                }
                // Keeps the screen on for the length of the recording;
                // EnableDisableDictationControls clears this.
                _thisActivity.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Meant to run right after StartRecorder, and reads the state it leaves. A live recording,
        /// or a procedure case with no recorder yet, shows the pressed mic and the waveform; a
        /// paused recorder stops the timer and the waveform and shows the idle mic. Both show the
        /// submit, delete and save buttons.
        /// </summary>
        public void EnableingRecorderViewsInAudioRecordBottomSheet()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    dictationWindowClose.Visibility = ViewStates.Gone;
                    if (isRecording || recorder == null)
                    {
                        DictationRecordView.WeightSum = 3;
                        DictationSubmitBtn.Visibility = ViewStates.Visible;
                        DictationDeleteBtn.Visibility = ViewStates.Visible;
                        DictationSaveBtn.Visibility = ViewStates.Visible;
                        DictationSubmitText.Visibility = ViewStates.Gone;
                        DictationRecord.SetImageResource(Resource.Drawable.mic_press);
                        DictationRecordAnimationView.Visibility = ViewStates.Gone;
                        DictationRecordAnimation.Visibility = ViewStates.Visible;
                        LoadAudioWaveAnimatingImages();
                    }
                    else
                    {
                        if (timer != null)
                        {
                            timer.Stop();
                        }

                        DictationRecordView.WeightSum = 3;
                        DictationSubmitBtn.Visibility = ViewStates.Visible;
                        DictationDeleteBtn.Visibility = ViewStates.Visible;
                        DictationSaveBtn.Visibility = ViewStates.Visible;
                        DictationSubmitText.Visibility = ViewStates.Gone;
                        DictationRecord.SetImageResource(Resource.Drawable.mic_on);
                        StopAudioWaveAnimatingImages();
                    }
                });
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Replaces any previous timer with a new, unstarted one firing every 1000 ms; the old
        /// instance is only dropped here, not stopped or disposed.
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
        /// Runs on a thread-pool thread, since no synchronizing object is set, so the label update
        /// is posted to the UI thread. Example: at 0:59:59 the tick makes sec 60, so min becomes 60
        /// and sec 0, then hrs becomes 1 and min 0, giving "1:00:00".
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

            Activity.RunOnUiThread(() =>
            {
                dictationTimings.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
            });
        }
        /// <summary>
        /// Stops, disposes and nulls the timer; the recorder and the counters are not touched here.
        /// </summary>
        private void ReleasingObjects()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }

        }


        /// <summary>
        /// Stops and releases the recorder only if one exists; MediaRecorder cannot be reused after
        /// Release, so the field is nulled and a later start creates a new one.
        /// </summary>
        public void LocalReleaseObject()
        {
            if (recorder != null)
            {
                recorder.Stop();
                recorder.Release();
                recorder = null;
                isRecording = false;
                isRecordingPaused = false;
            }
            currentPlayingFileName = null;
        }
        #endregion

        #region Dictation Recorder submit 
        /// <summary>
        /// Opens the upload dialog in non-submit mode, passing this sheet and the activity to it.
        /// </summary>
        private void ShowSubmitDailogView()
        {
            try
            {
                var ft = _thisActivity.SupportFragmentManager.BeginTransaction();
                var fragment = new DictationSubmitUploadDialogFragment(false, this, _thisActivity);
                fragment.Show(ft, "Dialog Fragment");
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Starts the status update in the background, then stops the timer and closes the sheet
        /// right away, without waiting for the update.
        /// </summary>
        public void DictationRecordSubmitText()
        {
            try
            {
                DictationSubmitMethod();
                ReleasingObjects();
                Dismiss();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Marks the schedule's existing dictation as completed on the server without uploading
        /// audio; offline, it only shows a toast. The UI changes and the success alert are posted
        /// back to the UI thread after the update.
        /// </summary>
        public void DictationSubmitMethod()
        {
            try
            {
                Task.Run(async () =>
                {
                    if (!await DictationViewModel._connectionService.CheckOnline())
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(_thisActivity, "No internet connection", ToastLength.Long).Show();
                        });
                    }

                    else
                    {
                        await DictationViewModel.UpdateDictationStatus(new Core.Model.DB.Dictation()
                        {
                            EpisodeId = DictationViewModel.Parameters.Schedule.EpisodeId.Value,
                            StatusId = Convert.ToInt32(Core.Utility.Enumeration.DictationRecordStatus.DictationCompleted),
                            DictationId = DictationViewModel.Parameters.Schedule.DictationId,
                            EpisodeAppointmentRequestId = DictationViewModel.Parameters.Schedule.EpisodeAppointmentRequestId,
                            MemberId =Convert.ToInt64(UserAccount.MemberId)
                        });
                        _thisActivity.RunOnUiThread(() =>
                        {
                            if (_dictationFragment != null)
                            {
                                _dictationFragment.SubmitButton.Visibility = ViewStates.Gone;
                            }
                            // updating dictationStatus for showing success alert

                            currentPlayingFileName = null;
                            dictationStatus = "dictation completed";
                            DictationSubmitSuccessAlert();
                        });
                    }
                });

            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }


        #endregion



        #region dictation load audio wave animations
        /// <summary>
        /// Shows the frame at currentIndex, advances the index and posts itself again after 200 ms
        /// on a new Handler. Example: after frame 7 is shown the index is 8, which is greater than
        /// endIndex, so the callback resets it to 0 and the cycle starts again from frame 0.
        /// </summary>
        private void LoadAudioWaveAnimatingImages()
        {
            try
            {
                DictationRecordAnimation.SetImageResource(DictationRecordAnimationArray[currentIndex.Value]);
                currentIndex = currentIndex + 1;
                LoadAudioWaveAnimatingImageHandler = new Handler();
                // Both branches call the same method again; the only difference is resetting the
                // index when it has run past the last frame.
                Action myAction = () =>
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
                // TimeSpan.FromMilliseconds(200).Milliseconds evaluates to 200, the delay between
                // frames.
                LoadAudioWaveAnimatingImageHandler.PostDelayed(myAction, TimeSpan.FromMilliseconds(200).Milliseconds);
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Removes the one pending frame callback, which ends the loop, and rewinds so the next
        /// start begins at frame 0.
        /// </summary>
        private void StopAudioWaveAnimatingImages()
        {
            if (LoadAudioWaveAnimatingImageHandler != null)
            {
                LoadAudioWaveAnimatingImageHandler.RemoveCallbacksAndMessages(null);
            }
            currentIndex = 0;
        }
        #endregion
        #region Dictation Recorder Cancel seesion


        /// <summary>
        /// Closes this sheet's dialog and puts its controls back to idle with the timer released;
        /// everything is posted to the UI thread.
        /// </summary>
        private void DisableViews()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    if (this.Dialog != null)
                    {
                        this.Dialog.Dismiss();
                    }
                    DictationSaveBtn.Visibility = ViewStates.Gone;
                    dictationWindowClose.Visibility = ViewStates.Visible;
                    DictationSubmitBtn.Visibility = ViewStates.Gone;
                    DictationDeleteBtn.Visibility = ViewStates.Gone;
                    DictationSubmitText.Visibility = ViewStates.Gone;
                    DictationRecord.SetImageResource(Resource.Drawable.mic_on);
                    DictationRecordAnimationView.Visibility = ViewStates.Visible;
                    DictationRecordAnimation.Visibility = ViewStates.Gone;
                    ReleasingObjects();
                    dictationTimings.Text = "0:00:00";
                });
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }
    

        /// <summary>
        /// Pauses a live recording before the dialog opens, as the delete path does: isRecording is
        /// cleared and isRecordingPaused is kept, so the state before the dialog stays visible.
        /// </summary>
        private void ShowSubmitDailogViewForUpload()
        {
            try
            {
                if (isRecording || isRecordingPaused)
                {
                    if (recorder != null)
                    {
                        if (timer != null)
                            timer.Stop();

                        recorder.Pause();
                        isRecording = false;
                        StopAudioWaveAnimatingImages();
                    }
                }
                var ft = _thisActivity.SupportFragmentManager.BeginTransaction();
                var fragment = new DictationSubmitUploadDialogFragment(isSubmit: true,audioRecorderBottomSheetFragment: this,thisActivity:_thisActivity);
                fragment.Show(ft, "Dialog Fragment");
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Clears both flags so the sheet no longer counts as recording, then runs the submit flow,
        /// which stops the recorder and uploads the audio as completed.
        /// </summary>
        public void DictationRecorderAudioSubmitText()
        {
            try
            {
                isRecording = false;
                isRecordingPaused = false;
                RecorderSubmitClick();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Resumes capture after the submit dialog is cancelled, with no check of whether the user
        /// had paused before opening it.
        /// </summary>
        public void DictationRecorderCancelBtn()
        {
            try
            {
                if (timer != null)
                    timer.Start();

                recorder?.Resume();
                isRecording = true;
                DictationRecord.SetImageResource(Resource.Drawable.mic_press);
                LoadAudioWaveAnimatingImages();
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        #endregion

        /// <summary>
        /// When the host pauses during an open session, the recording is saved in the background as
        /// in progress, the delete dialog and this sheet are closed, and an info alert tells the
        /// user that the dictation was saved.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            try
            {
                if (isRecording || isRecordingPaused)
                {
                    // The save runs alongside the UI reset below; neither waits for the other.
                    Task.Run(async () =>
                    {

                        await DictationRecordSave();
                        
                    });

                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (this.DictationDeleteDialog != null)
                        {
                            DictationDeleteDialog.Dismiss();
                        }
                        DisableViews();
                        AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                        var alert = builder.Create();
                        alert.SetTitle("Info");
                        alert.SetCancelable(false);
                        alert.SetCanceledOnTouchOutside(false);
                        alert.SetMessage("Your dictation is Saved.");
                        alert.SetIcon(Resource.Drawable.alert);

                        alert.SetButton("OK", (c, ev) =>
                        {
                            alert.Dismiss();
                        });
                        alert.Show();
                    });
                }
            }
            catch (Exception ex)
            {
                DictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Stops the timer and the frame loop so that neither posts updates to views that no longer
        /// exist.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ReleasingObjects();
            StopAudioWaveAnimatingImages();
        }
    }

}
