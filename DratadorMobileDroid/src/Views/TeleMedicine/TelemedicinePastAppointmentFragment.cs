/*
 * Shows a user's past telemedicine appointments in a ListView and hosts the audio dictation
 * recording for them. The view model's grouped past-appointment data is flattened into one list of
 * header rows and appointment rows, which the nested adapter draws. A weak subscription to
 * GroupedTelemedicinePast rebuilds the adapter whenever that data changes. Scrolling to the last
 * row while idle asks the view model for more data, and the scroll position is restored when it
 * arrives. The recording methods keep one MediaRecorder and its isRecording/isRecordingPaused
 * flags, and later base64-encode the file for SaveDictation behind a shared static progress
 * dialog.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Droid.Views.Dictations;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Android.Runtime.Register("dratador.mobile.droid.views.TelemedicinePastAppointmentFragment")]
    public class TelemedicinePastAppointmentFragment : MvxFragment
    {
        public MainActivity _thisActivity;
        public TeleMedicineViewModel _teleMedicineViewModel;
        public TelemedicinePastAppointmentList mAdapter;
        public ListView TelemedicinePastAppointmentsList;
        private LinearLayoutManager mLayoutManager;
        /// <summary>
        /// isRecording and isRecordingPaused together with recorder form the recorder state:
        /// recorder null means idle, isRecording true means capturing, and isRecordingPaused true
        /// means paused.
        /// </summary>
        public bool isRecording = false;
        public bool isRecordingPaused = false;
        public MediaRecorder recorder = null;
        private string fullFilePath;
        /// <summary>
        /// Recordings are written into this folder under the name the view model supplies through
        /// GetRecordingFileName.
        /// </summary>
        private string folderPath = FileAccessHelper.GetDictationFolderPath();
        private string recordingFileName = string.Empty;
        public string dictationStatus;
        public bool SubmitButton = false;
        /// <summary>
        /// Static, so every instance of this fragment shares one dialog. LoadProgressBar creates it
        /// in OnViewCreated, StopAndSaveRecording shows it, and OnDestroyView dismisses it and sets
        /// it to null.
        /// </summary>
        public static Android.App.AlertDialog DictationUploadProgressBar;
        /// <summary>
        /// Set when a lazy-load request starts and cleared when its task ends, so at most one page
        /// request runs at a time.
        /// </summary>
        private bool isFetching = false;
        private bool isDataLoaded;
        public List<Attachment> DictationPhotosList = new List<Attachment>();
        private IDisposable _telemedicinePastListChanged;
        /// <summary>
        /// Filled by the Scroll handler on each scroll event and read by the idle-scroll check and
        /// by the code that restores the position after a reload.
        /// </summary>
        private int currentVisibleItemCount;
        private int currentFirstVisibleItem;
        private int TotalItemCount;
        /// <summary>
        /// Set when a lazy load is requested, so the next list change moves the selection back near
        /// where the user was and then clears the flag.
        /// </summary>
        private bool isLazyload;
        private int LastVisibleItem;
        /// <summary>
        /// When greater than zero, OnResume moves the list back to the stored first visible row and
        /// then resets this to zero.
        /// </summary>
        public int selectedItem = 0;
        TeleMedicineFragment _teleMedicineFragment;
        TextView PastAppointmentStatusFilterLabel;
        TelemedicineAppointmentStatusDailogFragment _telemedicineAppointmentStatusDailogFragment;
        #region Constructor


        /// <summary>
        /// Keeps the parent telemedicine fragment and the view model it shares. The parent supplies
        /// the search text, the date range and the status dialog's owner.
        /// </summary>
        public TelemedicinePastAppointmentFragment(TeleMedicineFragment teleMedicineFragment, TeleMedicineViewModel teleMedicineViewModel)
        {
            _teleMedicineViewModel = teleMedicineViewModel;
            _teleMedicineFragment = teleMedicineFragment;
        }
        #endregion


        #region OnCreateView

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated with MvvmCross binding against this fragment's binding
            // context, with no parent view.
            return this.BindingInflate(Resource.Layout.dratador_telemedicine_past_appointment_fragment, null);
        }


        #endregion


        #region View Created
        /// <summary>
        /// Runs after the view exists. The progress dialog is built here, so StopAndSaveRecording
        /// needs this step to have run before it can show the dialog.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("");
            LoadProgressBar();
            TelemedicinePastAppointmentsList = view.FindViewById<ListView>(Resource.Id.TelemedicinePastAppointmentList);

            PastAppointmentStatusFilterLabel = view.FindViewById<TextView>(Resource.Id.PastAppointmentStatusFilterLabel);
            // The handler is removed before it is added so that it stays attached only once if the
            // view is created again.
            PastAppointmentStatusFilterLabel.Click -= PastAppointmentStatusFilterLabel_Click;
            PastAppointmentStatusFilterLabel.Click += PastAppointmentStatusFilterLabel_Click;
        }




        #endregion
        /// <summary>
        /// Opens the status filter dialog only when the view model has at least one status. The
        /// dialog's recentselectedIds is seeded with the Ids of the statuses already marked
        /// IsSelected. For example, if statuses 2 and 5 are selected it starts with [2, 5].
        /// </summary>
        void PastAppointmentStatusFilterLabel_Click(object sender, EventArgs e)
        {

            if (_teleMedicineViewModel.VirtualVisitStatusesList != null && _teleMedicineViewModel.VirtualVisitStatusesList.Count > 0)
            {
                var manager = _thisActivity.SupportFragmentManager;
                _telemedicineAppointmentStatusDailogFragment = new TelemedicineAppointmentStatusDailogFragment((int)Enumeration.StatusNotificationTypes.TelemedicineAppointmentNotification, _teleMedicineFragment, _teleMedicineViewModel.VirtualVisitStatusesList);
                _telemedicineAppointmentStatusDailogFragment.recentselectedIds = new List<int>();

                foreach (var status in _teleMedicineViewModel.VirtualVisitStatusesList.Where(v => v.IsSelected.Equals(true)).ToList())
                {
                    _telemedicineAppointmentStatusDailogFragment.recentselectedIds.Add(status.Id);
                }
                _telemedicineAppointmentStatusDailogFragment.Show(manager, "Dialog Fragment");
            }
        }
        #region On Resume
        /// <summary>
        /// Attaches the scroll handlers, renews the data subscription and binds the current data.
        /// Every step runs inside one try, and exceptions are sent to PostException.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            try
            {
                // Each handler is removed before it is added so that repeated resumes do not stack
                // duplicate handlers.
                TelemedicinePastAppointmentsList.Scroll -= TelemedicinePastAppointmentsList_Scroll;
                TelemedicinePastAppointmentsList.Scroll += TelemedicinePastAppointmentsList_Scroll;
                TelemedicinePastAppointmentsList.ScrollStateChanged -= TelemedicinePastAppointmentsList_ScrollStateChanged;
                TelemedicinePastAppointmentsList.ScrollStateChanged += TelemedicinePastAppointmentsList_ScrollStateChanged;
                // The earlier subscription is disposed first so that only one callback listens to
                // GroupedTelemedicinePast at a time.
                _telemedicinePastListChanged?.Dispose();
                // Each change to GroupedTelemedicinePast replaces the adapter with one built from
                // the new data, then restores the scroll position if the change came from a lazy
                // load.
                _telemedicinePastListChanged = _teleMedicineViewModel.WeakSubscribe(() => _teleMedicineViewModel.GroupedTelemedicinePast, (sender, eventArgs) =>
                 {
                     OrderedPastAppointmentList();
                     BindTelemedicinePastAppointmentList();
                     _thisActivity.RunOnUiThread(() =>
                     {
                         if (isLazyload)
                         {
                             // This works out to currentFirstVisibleItem + 1. For example,
                             // LastVisibleItem 19 and first visible 12 give 19 - (19 - 12 - 1) =
                             // 13.
                             TelemedicinePastAppointmentsList.SetSelection(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem - 1));
                             isLazyload = false;
                         }
                     });
                 });
                if (TelemedicinePastAppointmentsList != null)
                {
                    BindTelemedicinePastAppointmentList();
                    if (selectedItem > 0)
                    {
                        // This works out to currentFirstVisibleItem. For example, LastVisibleItem
                        // 19 and first visible 12 give 19 - 7 = 12.
                        TelemedicinePastAppointmentsList.SetSelection((LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem)));
                        selectedItem = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }
        #endregion


        #region Whole List Bindeding
        /// <summary>
        /// Builds a new adapter each time instead of updating the old one. When there are no rows
        /// the adapter gets null, and its Count property treats that as zero.
        /// </summary>
        private void BindTelemedicinePastAppointmentList()
        {
            try
            {
                var PastAppointments = OrderedPastAppointmentList();
                if (PastAppointments != null && PastAppointments.Count > 0)
                {
                    mAdapter = new TelemedicinePastAppointmentList(_thisActivity, (IMvxAndroidBindingContext)base.BindingContext, this, PastAppointments);
                    TelemedicinePastAppointmentsList.Adapter = mAdapter;
                }
                else
                {
                    mAdapter = new TelemedicinePastAppointmentList(_thisActivity, (IMvxAndroidBindingContext)base.BindingContext, this, null);
                    TelemedicinePastAppointmentsList.Adapter = mAdapter;
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Flattens the grouped data into one list. Each group adds a header entry that holds only
        /// ItemcHeader, followed by that group's appointments, each marked as an item. For example,
        /// groups A with 2 appointments and B with 1 give 5 rows: A, a1, a2, B, b1. The existing
        /// appointment objects are added and changed in place, not copied.
        /// </summary>
        private List<TelMedScheduleDetails> OrderedPastAppointmentList()
        {
            List<TelMedScheduleDetails> groupedClinicalUpdates = new List<TelMedScheduleDetails>();
            try
            {
                if (_teleMedicineViewModel.GroupedTelemedicinePast != null && _teleMedicineViewModel.GroupedTelemedicinePast.Count > 0)
                {
                    foreach (var list in _teleMedicineViewModel.GroupedTelemedicinePast)
                    {
                        groupedClinicalUpdates.Add(new TelMedScheduleDetails
                        {
                            ItemcHeader = list.HeaderTitle,
                            type = PastItemType.Header,
                        });
                        foreach (TelMedScheduleDetails Appointment in list.telMedScheduleList)
                        {
                            Appointment.type = PastItemType.Item;
                            groupedClinicalUpdates.Add(Appointment);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
            return groupedClinicalUpdates;
        }

        /// <summary>
        /// Requests the next page only when the last visible row is the final row, the list has
        /// come to rest, and no fetch is already running. TotalItemCount comes from the last Scroll
        /// event.
        /// </summary>
        void TelemedicinePastAppointmentsList_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
            try
            {
                // Uses the parent's current search box text. An empty or blank search becomes
                // null, which the view model receives with the parent's StartDate and EndDate.
                var SearchString = _teleMedicineFragment.TelemedicineAppointmentSearchText.Text.Trim();
                if (string.IsNullOrEmpty(SearchString))
                    SearchString = null;
                if (((ListView)sender).LastVisiblePosition == TotalItemCount - 1 && e.ScrollState == ScrollState.Idle && !isFetching)
                {
                    isFetching = true;
                    // The fetch runs on a thread-pool thread. ContinueWith clears isFetching when
                    // the task ends, whether it succeeds or fails, so the next scroll to the end
                    // can start another fetch.
                    Task.Run(async () =>
                    {
                        await _teleMedicineViewModel.GetTelemedicinePastAppointmentList(true, SearchString, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate);
                    }).ContinueWith(c => isFetching = false);
                    isLazyload = true;
                    // Records where the user was, so the change callback in OnResume can move the
                    // selection back after the new rows arrive.
                    LastVisibleItem = ((ListView)sender).LastVisiblePosition;

                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Caches the list's scroll metrics for the idle check and for the selection restore.
        /// </summary>
        void TelemedicinePastAppointmentsList_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            currentVisibleItemCount = e.VisibleItemCount;
            currentFirstVisibleItem = e.FirstVisibleItem;
            TotalItemCount = e.TotalItemCount;
        }
        #endregion


        #region Audio Recorder
        /// <summary>
        /// A toggle. While recording it pauses, while paused it resumes, and with no recorder it
        /// starts a new recording. Pause and resume happen only when
        /// Common.IsVersionSupportedForPauseRecording is true. Otherwise a tap during recording or
        /// pause changes nothing.
        /// </summary>
        public void StartRecorder()
        {

            if (isRecording)
            {
                if (Common.IsVersionSupportedForPauseRecording)
                {
                    recorder?.Pause();
                    isRecordingPaused = true;
                    isRecording = false;
                }
            }
            else if (recorder != null)
            {
                if (Common.IsVersionSupportedForPauseRecording)
                {
                    recorder.Resume();
                    isRecordingPaused = false;
                    isRecording = true;
                }
            }
            else
            {
                PlayRecord();
            }
        }

        /// <summary>
        /// Starts a new recording into folderPath. The MediaRecorder setters run in the order
        /// Android requires: source, then format, then encoder and its settings, then the output
        /// file, then Prepare, then Start.
        /// </summary>
        private void PlayRecord()
        {
            try
            {
                recordingFileName = _teleMedicineViewModel.GetRecordingFileName;
                fullFilePath = Path.Combine(folderPath, recordingFileName);
                recorder = new MediaRecorder();
                // Any earlier file with the same name is deleted first so the new recording does
                // not write over old data.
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
                isRecording = true;
                // The screen is kept on while recording. EnableDisableDictationControls clears
                // this flag again.
                _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            catch (Exception ex)
            {
                // On failure the partly set up recorder is released and set to null, so the next
                // StartRecorder begins again from the idle state.
                recorder?.Release();
                recorder = null;
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Stops and frees the recorder. Stop can throw, for example when nothing was captured, so
        /// the release and the flag reset sit in finally. Because there is no catch, such an
        /// exception still reaches the caller after cleanup.
        /// </summary>
        public void ReleaseObject()
        {
            if (recorder != null)
            {
                try
                {
                    recorder.Stop();
                }
                finally
                {
                    recorder.Release();
                    recorder = null;
                    isRecording = false;
                    isRecordingPaused = false;
                }
            }
        }

        /// <summary>
        /// Stops the recording and saves it with the completed status. The "Dictation Completed"
        /// text set here matches DictationSubmitSuccessAlert, which ignores case, so a successful
        /// save shows the success dialog.
        /// </summary>
        public async Task DictationRecordSubmit()
        {
            dictationStatus = "Dictation Completed";
            await StopAndSaveRecording(Convert.ToInt32(Enumeration.DictationRecordStatus.DictationCompleted));
        }

        /// <summary>
        /// Stops the recording and saves it as in progress. The "in progress" status does not pass
        /// the alert's check, so no success dialog appears. SubmitButton is set only after the save
        /// finishes.
        /// </summary>
        public async Task DictationRecordSave()
        {
            dictationStatus = "in progress";
            await StopAndSaveRecording(Convert.ToInt32(Enumeration.DictationRecordStatus.DictationInprogress));
            SubmitButton = true;
        }

        /// <summary>
        /// Marks the selected appointment's dictation as completed on a background thread. Offline,
        /// it only shows a toast. Online, it sends the ids taken from TelMedSelectedPatientDetial
        /// and then updates the state and shows the success dialog on the UI thread.
        /// </summary>
        public void DictationSubmitMethod()
        {
            try
            {
                Task.Run(async () =>
                {
                    // The inner try catches failures inside the async work. The outer try only
                    // covers scheduling the task.
                    try
                    {
                    if (!await _teleMedicineViewModel._connectionService.CheckOnline())
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            Android.Widget.Toast.MakeText(_thisActivity, "No internet connection", Android.Widget.ToastLength.Long).Show();
                        });
                    }
                    else
                    {
                        await _teleMedicineViewModel.UpdateDictationStatus(new Dratador.Mobile.Core.Model.DB.Dictation
                        {
                            EpisodeId = Convert.ToInt32(_teleMedicineViewModel.TelMedSelectedPatientDetial.EpisodeId),
                            StatusId = Convert.ToInt32(Enumeration.DictationRecordStatus.DictationCompleted),
                            DictationId = Convert.ToInt32(_teleMedicineViewModel.TelMedSelectedPatientDetial.DictationId),
                            EpisodeAppointmentRequestId = Convert.ToInt32(_teleMedicineViewModel.TelMedSelectedPatientDetial.EpisodeAppointmentRequestId),
                            MemberId = Convert.ToInt64(UserAccount.MemberId)
                        });
                        _thisActivity.RunOnUiThread(() =>
                        {
                            SubmitButton = false;
                            dictationStatus = "dictation completed";
                            DictationSubmitSuccessAlert();
                        });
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
        /// Shows the success dialog only when dictationStatus equals "dictation completed" ignoring
        /// case. A null or empty status, or "in progress", shows nothing.
        /// </summary>
        private void DictationSubmitSuccessAlert()
        {
            try
            {
                if (!string.IsNullOrEmpty(dictationStatus) && dictationStatus.ToLower().Equals("dictation completed"))
                {
                    var transaction = Activity.SupportFragmentManager.BeginTransaction();
                    DictationSuccessAlertDialogFragment dialogFragment = new DictationSuccessAlertDialogFragment();
                    dialogFragment.Show(transaction, "Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows the progress dialog, then stops the recorder and sends the whole file to
        /// SaveDictation as base64 with the given status. If recorder is null nothing is saved. The
        /// finally block still hides the dialog and clears keep-screen-on.
        /// </summary>
        protected async Task StopAndSaveRecording(int StatusId)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    DictationUploadProgressBar.Show();
                });
                if (recorder != null)
                {
                    recorder.Stop();
                    recorder.Release();
                    recorder = null;
                    isRecording = false;
                    isRecordingPaused = false;
                    // The whole recording is read into memory before it is encoded. A recording of
                    // n bytes becomes about 4n/3 characters of base64 text.
                    byte[] recordBytes = File.ReadAllBytes(fullFilePath);
                    string EncodedImage = Convert.ToBase64String(recordBytes);

                    var mobileTransactionResponse = await _teleMedicineViewModel.SaveDictation(EncodedImage, StatusId, fullFilePath, recordingFileName, DictationPhotosList);
                    // A save counts as successful only when the response and its Header are
                    // present and StatusCode equals the service's success code. Only then is the
                    // alert attempted.
                    if (mobileTransactionResponse != null && mobileTransactionResponse.Header != null
                        && mobileTransactionResponse.Header.StatusCode.Equals(Convert.ToInt32(Enumeration.MobileServiceStatusCode.Sucess)))
                    {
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
                _teleMedicineViewModel.PostException(ex);
            }
            finally
            {
                EnableDisableDictationControls();
            }
        }

        /// <summary>
        /// Hides the progress dialog if it is showing and clears keep-screen-on, both on the UI
        /// thread. This method can be called more than once in a row: once the dialog is dismissed,
        /// the IsShowing check skips it.
        /// </summary>
        public void EnableDisableDictationControls()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    // RunOnUiThread runs its action at once when called from the UI thread, so
                    // this inner block runs in place within the outer one.
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                        {
                            DictationUploadProgressBar.Dismiss();
                        }
                    });
                    _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                });
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Builds the shared loading dialog from the dratador_loading layout. Because it is not
        /// cancelable, Back or a tap outside cannot close it during an upload.
        /// </summary>
        private void LoadProgressBar()
        {
            Android.App.AlertDialog.Builder dialogBuilder = new Android.App.AlertDialog.Builder(Activity);
            dialogBuilder.SetCancelable(false);
            dialogBuilder.SetView(Resource.Layout.dratador_loading);
            DictationUploadProgressBar = dialogBuilder.Create();
        }
        #endregion



        /// <summary>
        /// Disposes the data subscription so later view model changes no longer touch this view's
        /// list. It also dismisses the static dialog and clears it, so no other instance holds it
        /// afterwards.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _telemedicinePastListChanged?.Dispose();
            DictationUploadProgressBar?.Dismiss();
            DictationUploadProgressBar = null;
        }
    }


    #region TelemedicineVirtualAppointmentList

    /// <summary>
    /// Adapter for the flattened past-appointment list. Header rows show a date title. Item rows
    /// show appointment details and two dictation buttons whose click handlers use that row's
    /// appointment.
    /// </summary>
    public class TelemedicinePastAppointmentList : Android.Widget.BaseAdapter
    {
        MainActivity _thisActivity;
        TelemedicinePastAppointmentFragment _telemedicinePastAppointmentFragment;
        readonly LayoutInflater inflater;
        readonly TeleMedicineViewModel _teleMedicineViewModel;
        List<TelMedScheduleDetails> _pastAppointmentList = new List<TelMedScheduleDetails>();
        #region Constructor
        public TelemedicinePastAppointmentList(Context context, IMvxAndroidBindingContext bindingContext, TelemedicinePastAppointmentFragment telemedicinePastAppointmentFragment, List<TelMedScheduleDetails> PastAppointmentList)
        {
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            _telemedicinePastAppointmentFragment = telemedicinePastAppointmentFragment;
            _teleMedicineViewModel = telemedicinePastAppointmentFragment._teleMedicineViewModel;
            _pastAppointmentList = PastAppointmentList;
        }
        #endregion

        /// <summary>
        /// A null list, which is passed when there are no appointments, counts as zero rows.
        /// </summary>
        public override int Count
        {
            get { if (_pastAppointmentList != null) { return _pastAppointmentList.Count; } else { return 0; } }
        }

        #region GetItem, GetItemId
        /// <summary>
        /// Returns the position as the item value. GetItemId also uses the position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion
        #region GetItemViewType

        /// <summary>
        /// Returns 1 for rows with a non-empty ItemcHeader, which are headers, and 0 for
        /// appointments. It decides by ItemcHeader, not by the type field set in
        /// OrderedPastAppointmentList.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (!String.IsNullOrEmpty(_pastAppointmentList[position].ItemcHeader))
            {
                return 1;
            }
            return 0;
        }
        #endregion

        #region GetView

        /// <summary>
        /// Inflates a new layout for every row instead of reusing convertView, so the handlers
        /// added below belong only to that new view. Any exception is posted, and convertView is
        /// returned as it stands at that point.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                TelMedScheduleDetails PastAppointment = _pastAppointmentList[position];
                if (GetItemViewType(position) == 1)
                {
                    convertView = inflater.Inflate(Resource.Layout.dratador_group_header, null);
                    convertView.FindViewById<TextView>(Resource.Id.HeaderTitleDate).Text = PastAppointment.ItemcHeader;

                }
                else
                {
                    convertView = inflater.Inflate(Resource.Layout.dratador_telemedicine_past_appointment_item, null);
                    TextView AppointmentTime = convertView.FindViewById<TextView>(Resource.Id.PastAppointmentTime);
                    TextView AppointmentType = convertView.FindViewById<TextView>(Resource.Id.PastAppointmentType);
                    TextView LyncId = convertView.FindViewById<TextView>(Resource.Id.PastLyncId);
                    TextView PatientInfo = convertView.FindViewById<TextView>(Resource.Id.PastPatientInfo);
                    TextView AppointmentStatus = convertView.FindViewById<TextView>(Resource.Id.PastAppointmentStatus);
                    TextView ProviderName = convertView.FindViewById<TextView>(Resource.Id.PastProviderName);
                    Button TelemedicinePastAppAudioDictationBtn = convertView.FindViewById<Button>(Resource.Id.TelemedicinePastAppAudioDictationBtn);
                    Button TelemedicineAudioDictationBtn = convertView.FindViewById<Button>(Resource.Id.TelemedicineAudioDictationBtn);

                    AppointmentTime.Text = PastAppointment.AppointmentStartDate == null ? null : PastAppointment.AppointmentStartDate.Value.ToString("h:mm tt");
                    AppointmentType.Text = PastAppointment.AppointmentType;
                    LyncId.Text = PastAppointment.LynxId;
                    AppointmentStatus.Text = PastAppointment.VirtualVisitStatus == null ? "-NA-" : PastAppointment.VirtualVisitStatus; // here it is showing the virtual visit status not the appointment status
                    ProviderName.Text = PastAppointment.ProviderName;
                    string Gender = null;
                    // An empty gender or "NA" becomes "NA", and an age of 0 becomes "NA". For
                    // example, gender F and age 34 give " ( F/34 )", while a null gender and age 0
                    // give " ( NA/NA )". The result is appended to the patient name.
                    if (string.IsNullOrEmpty(PastAppointment.Gender) || PastAppointment.Gender == "NA")
                        Gender = "NA";
                    else
                        Gender = PastAppointment.Gender;
                    var Age = (PastAppointment.Age == 0) ? "NA" : PastAppointment.Age.ToString();
                    if (string.IsNullOrEmpty(Gender) && string.IsNullOrEmpty(Age))
                        Gender = string.Empty;
                    else
                        Gender = " ( " + Gender + "/" + Age + " )";
                    PatientInfo.Text = PastAppointment.PatientName + Gender;
                    // The record-dictation button is hidden for no-show appointments. For any
                    // other status it is shown and opens the recorder dialog for this row.
                    if (PastAppointment.AppointmentStatusId != Convert.ToInt32(Enumeration.TelemedicineAppointmentStatus.NoShow))
                    {
                        TelemedicinePastAppAudioDictationBtn.Visibility = ViewStates.Visible;
                        TelemedicinePastAppAudioDictationBtn.Click -= (sender, e) => TelemedicinePastAptDictatebtn_Click(sender, e, PastAppointment);
                        TelemedicinePastAppAudioDictationBtn.Click += (sender, e) => TelemedicinePastAptDictatebtn_Click(sender, e, PastAppointment);
                    }
                    else
                    {
                        TelemedicinePastAppAudioDictationBtn.Visibility = ViewStates.Gone;
                    }
                    // The play button is shown at first only when the server status is exactly
                    // "Dictation Completed". The background check below can also show it later.
                    if (!string.IsNullOrEmpty(PastAppointment.DictationStatus) && PastAppointment.DictationStatus == "Dictation Completed")
                    {
                        TelemedicineAudioDictationBtn.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        TelemedicineAudioDictationBtn.Visibility = ViewStates.Gone;
                    }
                    TelemedicineAudioDictationBtn.Click -= (sender, e) => TelemedicineAudioDictationBtn_Click(sender, e, PastAppointment);
                    TelemedicineAudioDictationBtn.Click += (sender, e) => TelemedicineAudioDictationBtn_Click(sender, e, PastAppointment);
                    // Checks off the UI thread whether local audio files exist for this
                    // appointment's request id. If they do, the play button is made visible on the
                    // UI thread, even when the status check above hid it.
                    Task.Run(async () =>
                    {
                        if (await _teleMedicineViewModel.GetLocalDictationAudioFiles(Convert.ToInt32(PastAppointment.EpisodeAppointmentRequestId)))
                        {
                            _telemedicinePastAppointmentFragment._thisActivity.RunOnUiThread(() =>
                            {
                                TelemedicineAudioDictationBtn.Visibility = ViewStates.Visible;
                            });
                        }
                    });
                }

            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }

            return convertView;
        }
        #endregion


        #region Button Click
        /// <summary>
        /// Waits for the view model to load the dictation audio files for this appointment, then
        /// opens the audio list dialog with TelemedicineDictationsAudioFiles. Waiting first means
        /// that list is filled before the dialog is built.
        /// </summary>
        private void TelemedicineAudioDictationBtn_Click(object sender, EventArgs e, TelMedScheduleDetails pastAppointment)
        {
            try
            {
                Task.Run(async () =>
                {
                    try
                    {
                    await _teleMedicineViewModel.GetDictationAudioFiles(pastAppointment.DictationId, Convert.ToInt32(pastAppointment.EpisodeAppointmentRequestId));
                    var transaction = _telemedicinePastAppointmentFragment._thisActivity.SupportFragmentManager.BeginTransaction();
                    TelemedicineAudioListViewFragment dialogFragment = new TelemedicineAudioListViewFragment(_telemedicinePastAppointmentFragment, _teleMedicineViewModel, _teleMedicineViewModel.TelemedicineDictationsAudioFiles);
                    dialogFragment.Show(transaction, "Dialog Fragment");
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
        /// Opens the recorder dialog only when the activity reports audio permission. The dialog
        /// receives this fragment, the view model and the tapped appointment. Setting Cancelable to
        /// false keeps Back or a tap outside from closing it.
        /// </summary>
        private void TelemedicinePastAptDictatebtn_Click(object sender, EventArgs e, TelMedScheduleDetails pastAppointment)
        {
            try
            {
                if (_telemedicinePastAppointmentFragment._thisActivity.CheckAudioPermissions())
                {
                    var transaction = _telemedicinePastAppointmentFragment._thisActivity.SupportFragmentManager.BeginTransaction();
                    DialogFragment dialogFragment = new TelemedicineAudioRecorderDialogFragment(_telemedicinePastAppointmentFragment, _teleMedicineViewModel, pastAppointment);
                    dialogFragment.Cancelable = false;
                    dialogFragment.Show(transaction, "Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Marker values stored in TelMedScheduleDetails.type: header rows get 0 and appointment rows
    /// get 1.
    /// </summary>
    public class PastItemType
    {
        public static int Header = 0;
        public static int Item = 1;
    }
    #endregion
}
