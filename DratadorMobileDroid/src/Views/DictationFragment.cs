/*
 * Runs the dictation screen for one scheduled patient visit. When the view is created it wires the
 * buttons. It records audio through a MediaRecorder while a one-second timer updates the elapsed
 * time. It collects camera or gallery photos as local files and passes recordings and photos to
 * the view model as base64 content for saving. The flags isRecording and isRecordingPaused, the
 * recorder, the timer and the two photo lists are shared fields, so the recording, camera,
 * back-press and superbill handlers all read the same state. OnResume creates view-model and
 * messenger subscriptions that OnDestroyView releases. Slow work runs in Task.Run, and view
 * changes are sent back through RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Media;
using Android.Widget;
using Android.OS;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Services;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Droid.Views.Dictations;
using Android.Net;
using System.IO;
using Android.Provider;
using Android.Support.V4.App;
using Android.Graphics;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.ViewModels;
using System.Threading.Tasks;
using Android.OS.Storage;
using Dratador.Mobile.Core.Model.DB;
using Refractored.Controls;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Messages;
using MvvmCross.Base;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Presented by MvvmCross inside the frameLayout of the MainViewModel host and bound to a
    /// DictationViewModel; the Register attribute fixes the Java class name that Android uses for
    /// this fragment.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.frameLayout, true)]
    [Register("dratador.mobile.droid.views.DictationFragment")]
    public class DictationFragment : MvxFragment<DictationViewModel>
    {
        public string currentPlayingFileName;
        /// <summary>
        /// Non-null only between PlayRecord creating it and StopAndSaveRecording or ReleaseObject
        /// stopping and releasing it; StartRecorder uses a null recorder to choose a fresh
        /// recording over a resume.
        /// </summary>
        public MediaRecorder recorder;
        /// <summary>
        /// Elapsed-time timer rebuilt by StartTimer for each new recording; StopAndSaveRecording
        /// and ReleaseObject stop it and set it to null so the next recording starts clean.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// sec, min and hrs together hold the elapsed time shown as h:mm:ss; OnViewCreated and
        /// EnableDisableDictationControls set all three back to zero.
        /// </summary>
        int sec = 1;
        /// <summary>
        /// Resolved once when the fragment object is constructed; PlayRecord joins it with the view
        /// model's recording file name to get the audio path.
        /// </summary>
        string folderPath = FileAccessHelper.GetDictationFolderPath();
        string recordingFileName = string.Empty;
        /// <summary>
        /// isRecording means the recorder is capturing; isRecordingPaused means a recorder exists
        /// but is paused. StartRecorder switches between the two, and the camera, back-press and
        /// superbill handlers treat either flag as a recording in progress.
        /// </summary>
        public bool isRecording;
        public bool isRecordingPaused;
        MediaPlayer player;
        ImageView currentPlayButton;
        /// <summary>
        /// Holds the last "stop recording first" alert that the camera button handler builds;
        /// recordstartbtnclick below plays the same role for the "stop audio play" alert.
        /// </summary>
        public AlertDialog playpausebtnclick;
        /// <summary>
        /// Set when the superbill button starts handling a click and cleared again in that
        /// handler's finally block.
        /// </summary>
        public bool IsLoadingPdf;

        public System.Timers.Timer seekTimer;
        public Button RecordstopButton;
        public Button RecordstopNContinueButton;
        public ImageView SubmitButton;
        public ImageView RecordstartButton;
        TextView paused_text;

        private int hrs;
        private int min;
        /// <summary>
        /// Compared in lower case with "in progress" and "dictation completed"; the first shows the
        /// Submit button, the second lets DictationSubmitSuccessAlert show its dialog.
        /// </summary>
        public string dictationStatus;

        public bool isPlaying;
        public AlertDialog recordstartbtnclick;

        /// <summary>
        /// Set by PlayRecord for the current recording; StopAndSaveRecording reads the finished
        /// audio back from this path after stopping the recorder.
        /// </summary>
        string fullFilePath;
        public string SelectedTab;
        string dictationPhotoName = string.Empty;
        /// <summary>
        /// Every photo taken or picked in this session. Removed photos stay in the list, marked
        /// idDeleted, until the list is cleared, so code that reads it filters on idDeleted.
        /// </summary>
        public List<DictationPhotos> DictationAddedPhotoList = new List<DictationPhotos>();
        public ListView EDPhotosListView;
        string nameId = string.Empty;
        public TextView photoName;
        public ImageView deleteIcon;
        public Button SubmitWithDictation;
        public bool IsManualDictationLoading;
        /// <summary>
        /// Subscription handles kept so that OnResume can replace them without stacking handlers
        /// and OnDestroyView can dispose of them.
        /// </summary>
        private IDisposable _DictationChanged;
        private IDisposable _DictationRefresh;
        /// <summary>
        /// Messenger token for superbill results; OnResume and OnDestroyView use it to unsubscribe
        /// before subscribing again or leaving.
        /// </summary>
        MvxSubscriptionToken _superbillValidationMessage;
        /// <summary>
        /// Upload attachments rebuilt by SaveDictationPhotoList from the live entries of
        /// DictationAddedPhotoList just before each save.
        /// </summary>
        public List<Dratador.Mobile.Core.Model.Attachment> DictationPhotosList = new List<Core.Model.Attachment>();
        List<byte[]> images = new List<byte[]>();
        public TextView txtTimer;
        TextView dictation_statusTextVw;
        FragmentActivity fragmentActivity;
        MainActivity ActivityContext;

        TextView Dictation_statusText;
        ImageView dictationCameraBtn;
        /// <summary>
        /// Camera output target; OnActivityResult opens this URI to read the captured image and
        /// passes it again when it relaunches the camera.
        /// </summary>
        public Android.Net.Uri outputImgUri;
        /// <summary>
        /// Filled in OnViewCreated with the activity's external cache directories.
        /// </summary>
        public Java.IO.File[] pictureSaveFolderPath;
        /// <summary>
        /// Counter checked against 1000 in OnActivityResult; each successful camera result below
        /// that count relaunches the camera and adds one.
        /// </summary>
        public int PIC_CODE;
        /// <summary>
        /// Bytes of the most recent image; the camera branch and DuplicateImages both save from
        /// this shared field, so it must be set right before they run.
        /// </summary>
        byte[] imageInByte;
        /// <summary>
        /// Chooses between the camera branch and the gallery branch when OnActivityResult handles a
        /// result.
        /// </summary>
        public bool isCameraSelected;
        public LinearLayout DictationMainPhotoLinearLayout;
        /// <summary>
        /// File-name part of the last gallery image path; DuplicateImages compares it with the
        /// entries already added to detect a repeated pick.
        /// </summary>
        string originalFileName;
        MainActivity _thisActivity;
        Button DictationPhotoViewBtn;
        Button DictationAudioMenuBtn;
        public Button DictationViewPhotoBtn;
        public Button SubmitPhotosBtn;
        public Button Dictation_SuperbillClick;
        List<Core.Model.DB.Dictation> dictationNameListFromLocal;
        /// <summary>
        /// Static, so every instance shares it; LoadProgressBar replaces it with a dialog built
        /// from whichever activity is current.
        /// </summary>
        public static AlertDialog DictationUploadProgressBar;
        public LinearLayout RadialMenuLayout;
        CheckBox IsStatFile;
        RelativeLayout PatientAppointmentOverviewLayout;
        TextView PatientAppointmentOverviewPatientNameText;
        CircleImageView PatientProfilePhoto;
        TextView DateOfAccident;
        TextView AddRXButton;
        Dialog ERXRegistrationDialog;
        bool IsBufferTime;
        bool IsCurrentTime;
        bool IsExcedTime;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With no container the fragment has nowhere to attach a layout, so no view is created
            // and OnViewCreated does not run.
            if (container == null)
            {
                return null;
            }

            base.OnCreateView(inflater, container, savedInstanceState);

            // BindingInflate inflates the layout with MvvmCross bindings to this fragment's view
            // model; the null parent means the view is not attached here.
            return this.BindingInflate(Resource.Layout.DictationMenuView, null);

        }

        /// <summary>
        /// Looks up the controls, wires their handlers and sets the starting visibility from the
        /// schedule in the view model; any exception is passed to PostException instead of being
        /// thrown out of the lifecycle call.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                IsLoadingPdf = false;
                // Keeps this fragment instance across configuration changes, so the recorder, the
                // timer and the flags survive a rotation.
                this.RetainInstance = true;
                _thisActivity = this.Activity as MainActivity;

                _thisActivity.SetCustomTitle("");
                UiTextFontChange(view);

                // These two views belong to the activity rather than this fragment, which is why
                // OnDestroyView hides them again when the view goes away.
                PatientAppointmentOverviewLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.patientappoinment);
                PatientAppointmentOverviewPatientNameText = _thisActivity.FindViewById<TextView>(Resource.Id.patientName_dictation);
                PatientAppointmentOverviewLayout.Visibility = ViewStates.Visible;
                PatientAppointmentOverviewPatientNameText.Visibility = ViewStates.Visible;

                // The name is replaced only when Parameters, Schedule and Patient all exist and
                // DisplayName is non-empty; in every other case the layout's own text stays.
                if (ViewModel.Parameters != null && ViewModel.Parameters.Schedule != null && ViewModel.Parameters.Schedule.Patient != null)
                {
                    if (!string.IsNullOrEmpty(ViewModel.Parameters.Schedule.Patient.DisplayName))
                    {
                        PatientAppointmentOverviewPatientNameText.Text = ViewModel.Parameters.Schedule.Patient.DisplayName;
                    }
                }

                SubmitButton = view.FindViewById<ImageView>(Resource.Id.btnSubmit);
                RecordstartButton = view.FindViewById<ImageView>(Resource.Id.btnRecordStart);
                RecordstopNContinueButton = view.FindViewById<Button>(Resource.Id.Recordstop_Continue_Buuton);
                RecordstopButton = view.FindViewById<Button>(Resource.Id.Recordstop_Buuton);
                paused_text = view.FindViewById<TextView>(Resource.Id.pausedText);

                // Removing each handler before adding it keeps exactly one subscription if this
                // method runs again on the same view objects.
                RecordstartButton.Click -= RecordStartButton_Click;
                RecordstartButton.Click += RecordStartButton_Click;

                RecordstopButton.Click -= RecordStopButton_Click;
                RecordstopButton.Click += RecordStopButton_Click;

                RecordstopNContinueButton.Click -= RecordStopNContinueButton_Click;
                RecordstopNContinueButton.Click += RecordStopNContinueButton_Click;

                txtTimer = view.FindViewById<TextView>(Resource.Id.txtTimer);
                SubmitButton.Click -= SubmitButton_Click;
                SubmitButton.Click += SubmitButton_Click;

                dictation_statusTextVw = view.FindViewById<TextView>(Resource.Id.Dictation_status);
                // The elapsed-time counters start from zero for a fresh view, so the first timer
                // tick shows 0:00:01.
                hrs = 0;
                min = 0;
                sec = 0;
                ActivityContext = _thisActivity;

                // Back presses are routed to this fragment so that it can offer to save an active
                // recording before leaving.
                _thisActivity.OnBackPressKeyEvent -= OnDictationBackPressKeyEvent;
                _thisActivity.OnBackPressKeyEvent += OnDictationBackPressKeyEvent;

                // Starts a connectivity check in the background without waiting for it, so view
                // setup continues at once.
                Task.Run(async () =>
                {
                    await CheckInternetConnectivity();
                });

                Dictation_statusText = view.FindViewById<TextView>(Resource.Id.Dictation_status);

                pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();
                dictationCameraBtn = this.View.FindViewById<ImageView>(Resource.Id.btnCamera);
                dictationCameraBtn.Click -= DictationCameraBtn_Click;
                dictationCameraBtn.Click += DictationCameraBtn_Click;
                DictationMainPhotoLinearLayout = this.View.FindViewById<LinearLayout>(Resource.Id.scrollView3);

                SubmitPhotosBtn = this.View.FindViewById<Button>(Resource.Id.SubmitPhotosBtn);
                SubmitPhotosBtn.Click -= SubmitPhotosBtn_Click;
                SubmitPhotosBtn.Click += SubmitPhotosBtn_Click;

                // Submit is offered only while the schedule's dictation status, compared in lower
                // case, is "in progress"; OnResume and the DisplayLine4 subscription apply the
                // same rule later.
                if (ViewModel.Parameters.Schedule.DictationStatus.ToLower() == "in progress")
                {
                    SubmitButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    SubmitButton.Visibility = ViewStates.Gone;
                }

                var JoinVideoCallBtn = view.FindViewById<Button>(Resource.Id.VideoCallBtn);

                // The video call button is shown and wired only when the schedule enables video
                // calls; otherwise it stays hidden with no handler attached.
                if (ViewModel.Parameters.Schedule.IsVideoCallEnabled)
                {
                    JoinVideoCallBtn.Visibility = ViewStates.Visible;
                    JoinVideoCallBtn.Click += new SingleClick(JoinVideoCallBtn_Click).Click;
                }
                else
                {
                    JoinVideoCallBtn.Visibility = ViewStates.Gone;
                }

                // The stat checkbox state comes from the view model before the progress dialog is
                // built, so EnableDisableStatFile may already raise a stat update here.
                IsStatFile = view.FindViewById<CheckBox>(Resource.Id.IsStatFile);
                EnableDisableStatFile();
                LoadProgressBar();

                RadialMenuLayout = _thisActivity.FindViewById<LinearLayout>(Resource.Id.radialMenu);
                RadialMenuLayout.Visibility = ViewStates.Visible;
                _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;

                Dictation_SuperbillClick = view.FindViewById<Button>(Resource.Id.superBillingBtn);

                Dictation_SuperbillClick.Click += new SingleClick(Dictation_SuperbillClick_Click).Click;

                DictationPhotoViewBtn = view.FindViewById<Button>(Resource.Id.viewPhotosBtn);
                DictationPhotoViewBtn.Click += new SingleClick(DictationPhotoViewBtn_Click).Click;

                DictationAudioMenuBtn = view.FindViewById<Button>(Resource.Id.audioMenu);
                DictationAudioMenuBtn.Click += new SingleClick(DictationAudioMenuBtn_Click).Click;

                PatientProfilePhoto = view.FindViewById<CircleImageView>(Resource.Id.dictation_patientPhoto);

                // Tapping the superbill, audio or picture frame runs the same handler as the
                // matching button.
                FrameLayout superBillMenu = view.FindViewById<FrameLayout>(Resource.Id.superBill);
                FrameLayout recordMenu = view.FindViewById<FrameLayout>(Resource.Id.audio);
                FrameLayout pictureMenu = view.FindViewById<FrameLayout>(Resource.Id.pictures);

                superBillMenu.Click += new SingleClick(Dictation_SuperbillClick_Click).Click;
                recordMenu.Click += new SingleClick(DictationAudioMenuBtn_Click).Click;
                pictureMenu.Click += new SingleClick(DictationPhotoViewBtn_Click).Click;

                // Loads the patient's photo from cache or from the server; the download runs in
                // the background and does not hold up the rest of setup.
                GetPatientProfileImage();

                var patientGender = view.FindViewById<TextView>(Resource.Id.dictation_patientGender);
                // Gender text is hidden when the view model has no gender value; otherwise its
                // binding shows it.
                if (string.IsNullOrEmpty(ViewModel.PatientGender))
                {
                    patientGender.Visibility = ViewStates.Gone;
                }

                AddRXButton = view.FindViewById<TextView>(Resource.Id.AddRXButton);

                if (Core.Utility.UserAccount.User.IsErxMember)
                {
                    AddRXButton.Visibility = ViewStates.Gone;
                }
                else
                {
                    AddRXButton.Visibility = ViewStates.Gone;
                }

                AddRXButton.Click -= AddRXButton_Click;
                AddRXButton.Click += AddRXButton_Click;

                // Both activity menus end up hidden while this screen is open; OnDestroyView,
                // StopAndSaveRecording and EnableDisableDictationControls make them visible again.
                _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
                _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                // Failures during setup are reported through the view model, so a view that fails
                // to bind stays on screen only partly wired.
                ViewModel.PostException(ex);
            }
        }

        #region Erx

        /// <summary>
        /// Asks the view model for the Erx URL off the UI thread; if that fails it shows a dialog
        /// that cannot be cancelled and carries the view model's error message, and if it succeeds
        /// it navigates to the Erx view model.
        /// </summary>
        private void AddRXButton_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                if (!await ViewModel.LoadErxUrl())
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        // The dialog is built through RunOnUiThread because this code runs on a
                        // thread-pool thread; the field keeps it so the OK handler can dismiss it.
                        ERXRegistrationDialog = new Dialog(_thisActivity);
                        ERXRegistrationDialog.SetContentView(Resource.Layout.ERXRegistrationAlertDialog);
                        ERXRegistrationDialog.SetCancelable(false);
                        ERXRegistrationDialog.SetCanceledOnTouchOutside(false);

                        var button = ERXRegistrationDialog.FindViewById<TextView>(Resource.Id.erxRegistrationOKBTN);
                        ERXRegistrationDialog.FindViewById<TextView>(Resource.Id.erxRegistrationMessage).Text = ViewModel.Errormessage;
                        button.Click -= ERXRegistrationDialogOKBtn_Click;
                        button.Click += ERXRegistrationDialogOKBtn_Click;

                        ERXRegistrationDialog.Show();
                    });
                }
                else
                {
                    ViewModel.NavigateToErxViewmodel();
                }
            });
        }

        private void ERXRegistrationDialogOKBtn_Click(object sender, EventArgs e)
        {
            ERXRegistrationDialog.Dismiss();
        }


        #endregion

        /// <summary>
        /// Applies bold or regular typefaces, loaded from font files in the app's assets, to fixed
        /// header and menu labels. Each line creates a new Typeface, and every lookup must find its
        /// view, because a missing view makes that call throw into OnViewCreated's catch.
        /// </summary>
        public void UiTextFontChange(View view)
        {
            view.FindViewById<TextView>(Resource.Id.patientName_dictation).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica-Bold.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.patientName).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.dictation_patientName).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica-Bold.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.dictation_patientGender).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.Dictation_status).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal); //Dictation Methods
            view.FindViewById<TextView>(Resource.Id.text_txtTimer).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.pausedTextLabel).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);//Statfile
            view.FindViewById<TextView>(Resource.Id.txtStatfile).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.dictation_doneLabel).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);//dictation done
            view.FindViewById<TextView>(Resource.Id.dictation_superbill_txt).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal); // dictationDone bottom methods
            view.FindViewById<TextView>(Resource.Id.dictation_AudioMenuText).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica.ttf"), Android.Graphics.TypefaceStyle.Normal);
            view.FindViewById<Button>(Resource.Id.superBillingBtn).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica-Bold.ttf"), Android.Graphics.TypefaceStyle.Normal); //dictationDone bottom methods
            view.FindViewById<Button>(Resource.Id.audioMenu).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica-Bold.ttf"), Android.Graphics.TypefaceStyle.Normal); ; // dictationDone bottom methods
            view.FindViewById<Button>(Resource.Id.viewPhotosBtn).SetTypeface(Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "Helvetica-Bold.ttf"), Android.Graphics.TypefaceStyle.Normal); ; // dictationDone bottom methods
        }

        /// <summary>
        /// Refreshes the dictation status, subscribes again to view-model property changes and to
        /// the superbill message, and warns about a recording that was paused by an interruption.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            dictationStatus = ViewModel.DisplayLine4;

            // Disposing the previous subscription first keeps one live handler when OnResume runs
            // several times over the fragment's life.
            _DictationChanged?.Dispose();
            _DictationChanged = this.WeakSubscribe(() => ViewModel.DictationListToBind, (sender, eventArgs) =>
                 {
                     BindDictationList();
                 });
            // The subscription reacts to later change notifications, so the list is bound once
            // here for its current value.
            BindDictationList();

            _DictationRefresh?.Dispose();
            // Each change to DisplayLine4 recomputes Submit visibility with the same "in progress"
            // rule used in OnViewCreated.
            _DictationRefresh = this.WeakSubscribe(() => ViewModel.DisplayLine4, (sender, eventArgs) =>
               {
                   dictationStatus = ViewModel.DisplayLine4;
                   if (dictationStatus.ToLower() == "in progress")
                   {
                       SubmitButton.Visibility = ViewStates.Visible;
                   }
                   else
                   {
                       SubmitButton.Visibility = ViewStates.Gone;
                   }
               });

            // The old token is released before subscribing again; the token is held in a field
            // because MvvmCross's messenger holds subscriptions weakly by default and drops them
            // once the token is collected.
            if (_superbillValidationMessage != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<SuperbillValidationMessage>(_superbillValidationMessage);
            }
            _superbillValidationMessage = Mvx.IoCProvider.Resolve<IMvxMessenger>()
                .Subscribe<SuperbillValidationMessage>(OnSuperbillValidationMessage);

            // Three cases. When not paused, Submit follows the status. When paused and not
            // recording, the interruption alert is shown. When both flags are set, nothing
            // happens. A pause through StartRecorder sets isRecordingPaused and clears
            // isRecording, so coming back to the screen after a pause shows the alert.
            if (!isRecordingPaused)
            {
                if (dictationStatus.ToLower() == "in progress")
                {
                    SubmitButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    SubmitButton.Visibility = ViewStates.Gone;
                }
            }
            else if (!isRecording)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);

                AlertDialog alert = builder.Create();
                alert.SetTitle("Info");
                alert.SetCancelable(false);
                alert.SetCanceledOnTouchOutside(false);
                alert.SetMessage("Dictation was paused due to interruption.Please click on mic icon to continue");
                alert.SetIcon(Resource.Drawable.ic_dialog_alert_holo_light);
                alert.SetButton("OK", (c, ev) =>
                {
                });
                alert.Show();
            }

            fragmentActivity = _thisActivity;
            // IsDictationStatusCompleted is a one-shot flag on the activity: it is consumed here
            // and reset to false after the completed text is shown and Submit is hidden.
            if (_thisActivity.IsDictationStatusCompleted)
            {
                Dictation_statusText.Text = "Dictation Completed";
                SubmitButton.Visibility = ViewStates.Gone;
                _thisActivity.IsDictationStatusCompleted = false;
            }
        }

        /// <summary>
        /// Shows the patient's photo from a cached file in the patient photo folder. If the file is
        /// missing, it downloads the photo through the view model, writes the decoded base64 bytes
        /// to that file and then shows them. With no photo name nothing changes.
        /// </summary>
        public void GetPatientProfileImage()
        {
            try
            {
                if (ViewModel.Parameters != null && ViewModel.Parameters.Schedule != null && ViewModel.Parameters.Schedule.Patient != null && !string.IsNullOrEmpty(ViewModel.Parameters.Schedule.Patient.ProfilePhotoName))
                {
                    string filePath = System.IO.Path.Combine(FileAccessHelper.GetPatientPhotoFolderPath(), ViewModel.Parameters.Schedule.Patient.ProfilePhotoName);

                    if (!File.Exists(filePath))
                    {
                        // The download path runs off the UI thread; only the bitmap assignment is
                        // sent back to the UI thread.
                        Task.Run(async () =>
                        {
                            await ViewModel.GetPatientProfileImage();

                            if (ViewModel.PatientProfilePhotoContent != null)
                            {

                                // The server content is base64; its decoded bytes are both cached
                                // to disk and decoded into the displayed bitmap, so the next visit
                                // takes the file branch.
                                var decodedString = Convert.FromBase64String(ViewModel.PatientProfilePhotoContent);

                                File.WriteAllBytes(filePath, decodedString);

                                Activity.RunOnUiThread(() =>
                                {
                                    using (var decodedByte = BitmapFactory.DecodeByteArray(decodedString, 0, decodedString.Length))
                                    {
                                        PatientProfilePhoto.SetImageBitmap(decodedByte);
                                    }
                                });
                            }
                        });
                    }
                    else
                    {
                        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            using (BinaryReader bReader = new BinaryReader(fs))
                            {
                                // An empty cached file counts as having no photo: the image is
                                // cleared and the default profile drawable is set as background.
                                if (fs.Length > 0)
                                {
                                    var bytes = bReader.ReadBytes((int)(fs.Length));

                                    using (var decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                                    {
                                        Activity.RunOnUiThread(() =>
                                        {
                                            PatientProfilePhoto.SetImageBitmap(decodedByte);
                                        });
                                    }
                                }
                                else
                                {
                                    Activity.RunOnUiThread(() =>
                                    {
                                        PatientProfilePhoto.SetImageBitmap(null);
                                        PatientProfilePhoto.SetBackgroundResource(Resource.Drawable.Default_ProfilePic);
                                    });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void DictationAudioMenuBtn_Click(object sender, EventArgs e)
        {
            // Where this leads is decided entirely by the view model's navigation.
            ViewModel.NavigateToDictationMenu();
        }

        /// <summary>
        /// Requests the superbill through the view model. While a recording is active or paused, it
        /// first asks whether to save. If the user agrees, it saves with the same status the
        /// save-and-continue button uses and requests the superbill only after the save finishes.
        /// </summary>
        void Dictation_SuperbillClick_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsLoadingPdf)
                {
                    IsLoadingPdf = true;
                    if (isRecording || isRecordingPaused)
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            // When Common.IsVersionSupportedForPauseRecording is false, no dialog
                            // is built and the superbill is not requested on this click.
                            if (Common.IsVersionSupportedForPauseRecording)
                            {
                                AlertDialog.Builder recordstartbtnclick = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = recordstartbtnclick.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Dictation is in progress. Do you want to save the dictation and continue?");
                                alert.SetIcon(Resource.Drawable.ic_dialog_alert_holo_light);
                                alert.SetButton("OK", (c, ev) =>
                                              {
                                                  Task.Run(async () =>
                                                  {
                                                      // The radial menu is shown before the save starts;
                                                      // StopAndSaveRecording shows it again after saving.
                                                      _thisActivity.RunOnUiThread(() => RadialMenuLayout.Visibility = ViewStates.Visible);

                                                      await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.SubmittedToNuance));
                                                      await ViewModel.SuperBillingClick();
                                                  });
                                              });
                                alert.SetButton2("CANCEL", (c, ev) =>
                                {
                                    // Cancel only resets the loading flag; the recording continues
                                    // untouched.
                                    IsLoadingPdf = false;
                                });
                                alert.Show();
                            }
                        });
                    }
                    else
                    {
                        Task.Run(async () =>
                        {
                            await ViewModel.SuperBillingClick();
                        });
                    }

                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
            finally
            {
                IsLoadingPdf = false;
            }
        }

        /// <summary>
        /// Sends the stat flag to the server only when online. When offline, it sets the checkbox
        /// back to the view model's last value and shows a toast, so the checkbox never stays out
        /// of step with ViewModel.IsStatFile.
        /// </summary>
        private void IsStatFile_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                Task.Run(async () =>
                {
                    if (await ViewModel._connectionService.CheckOnline())
                    {
                        if (e.IsChecked)
                        {
                            // The view model and the schedule copy are both updated before the
                            // update call, so later reads of either see the new value.
                            ViewModel.IsStatFile = true;
                            ViewModel.Parameters.Schedule.IsStatFile = true;
                            UpdateStatFile(ViewModel.IsStatFile);
                        }
                        else
                        {
                            ViewModel.IsStatFile = false;
                            ViewModel.Parameters.Schedule.IsStatFile = false;
                            UpdateStatFile(ViewModel.IsStatFile);
                        }
                    }
                    else
                    {
                        // ViewModel.IsStatFile == true treats null as false, so a missing value
                        // leaves the box unchecked.
                        if (ViewModel.IsStatFile == true)
                        {
                            _thisActivity.RunOnUiThread(() => IsStatFile.Checked = true);
                            ViewModel.IsStatFile = true;
                        }
                        else
                        {
                            _thisActivity.RunOnUiThread(() => IsStatFile.Checked = false);
                            ViewModel.IsStatFile = false;
                        }
                        _thisActivity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(_thisActivity, "Check your Internet connection.", ToastLength.Long).Show();
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Sends the update on a background task and returns at once; the task's result and any
        /// exception are not observed here.
        /// </summary>
        void UpdateStatFile(bool? isStatFile)
        {
            Task.Run(async () =>
            {
                await ViewModel.UpdateTranscriptionStatFile();
            });
        }

        /// <summary>
        /// Starts video chat navigation only when the activity's video call permission check
        /// returns true; otherwise the click does nothing.
        /// </summary>
        void JoinVideoCallBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (_thisActivity.CheckVideoCallPermissions())
                {
                    Task.Run(async () =>
                    {
                        await ViewModel.NavigateToVideoChat();
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows a single info dialog that cannot be cancelled, through RunOnUiThread, so
        /// background tasks can call it too; its Ok button only dismisses it.
        /// </summary>
        void ShowAlertDialog(string alertMessage)
        {

            try
            {


                _thisActivity.RunOnUiThread(() =>
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);

                    AlertDialog alert = builder.Create();
                    alert.SetTitle("Info");
                    alert.SetCancelable(false);
                    alert.SetCanceledOnTouchOutside(false);
                    alert.SetMessage(alertMessage);
                    alert.SetIcon(Resource.Drawable.ic_dialog_alert_holo_light);
                    alert.SetButton("Ok", (c, ev) =>
                    {
                        alert.Dismiss();
                    });

                    alert.Show();
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Builds the upload progress dialog, which cannot be cancelled, without showing it; the
        /// show and dismiss calls elsewhere check for null and IsShowing because the field is
        /// static and shared.
        /// </summary>
        private void LoadProgressBar()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetCancelable(false);
            builder.SetView(Resource.Layout.AlertDialog_DictationUploadProgressBar);
            DictationUploadProgressBar = builder.Create();
        }

        /// <summary>
        /// Uploads the selected photos without audio. It rebuilds the attachments from their files,
        /// shows the progress dialog and calls SaveDictation with null audio arguments. Success and
        /// failure both clear the photo lists and remove the thumbnails; only success shows a
        /// toast.
        /// </summary>
        private void SubmitPhotosBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The static dialog may be missing when this instance did not build it, so it is
                // created on demand.
                if (DictationUploadProgressBar == null)
                {
                    LoadProgressBar();
                }

                // Rebuilding first means the count check below sees only photos that are not
                // marked deleted and whose stored files exist and are non-empty.
                SaveDictationPhotoList();

                _thisActivity.RunOnUiThread(() =>
                {
                    DictationUploadProgressBar.Show();
                });

                if (DictationPhotosList.Count > 0)
                {
                    Task.Run(async () =>
                    {
                        // The type id is cleared before a photo-only save so that no type id is
                        // sent with these attachments.
                        ViewModel.DictationTypeId = null;

                        var dictationDetails = await ViewModel.SaveDictation(null, null, null, null, DictationPhotosList);

                        // Success needs a response with a header whose status code is 200; a null
                        // response, a null header or any other code takes the failure branch.
                        if (dictationDetails != null && dictationDetails.Header != null && dictationDetails.Header.StatusCode.Equals(200))
                        {
                            _thisActivity.RunOnUiThread(() =>
                            {
                                // Already on the UI thread here, so this nested RunOnUiThread runs
                                // immediately and the dialog closes before the lists are cleared.
                                _thisActivity.RunOnUiThread(() =>
                                {
                                    if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                                    {
                                        DictationUploadProgressBar.Dismiss();
                                    }
                                });

                                DictationPhotosList.Clear();
                                DictationAddedPhotoList.Clear();
                                DictationMainPhotoLinearLayout.RemoveAllViews();
                                SubmitPhotosBtn.Visibility = ViewStates.Gone;

                                // After RemoveAllViews the child count is zero, so the photo strip
                                // is hidden on this path.
                                if (DictationMainPhotoLinearLayout.ChildCount <= 0)
                                {
                                    DictationMainPhotoLinearLayout.Visibility = ViewStates.Gone;
                                }

                                Toast.MakeText(_thisActivity, "Uploaded sucessfully.", ToastLength.Long).Show();
                            });

                        }
                        else
                        {
                            _thisActivity.RunOnUiThread(() =>
                            {
                                _thisActivity.RunOnUiThread(() =>
                                {
                                    if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                                    {
                                        DictationUploadProgressBar.Dismiss();
                                    }
                                });

                                DictationPhotosList.Clear();
                                DictationAddedPhotoList.Clear();
                                DictationMainPhotoLinearLayout.RemoveAllViews();
                                SubmitPhotosBtn.Visibility = ViewStates.Gone;

                                if (DictationMainPhotoLinearLayout.ChildCount <= 0)
                                {
                                    DictationMainPhotoLinearLayout.Visibility = ViewStates.Gone;
                                }
                            });
                        }

                    });
                }
                else
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                        {
                            DictationUploadProgressBar.Dismiss();
                        }
                        Toast.MakeText(_thisActivity, "Please select image to submit.", ToastLength.Long).Show();
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Merges the server's photo names with the photo names of locally stored dictations into
        /// one comma-separated list and opens the viewer dialog with it, or shows a toast when the
        /// list is empty.
        /// </summary>
        private void DictationPhotoViewBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (DictationUploadProgressBar == null)
                {
                    LoadProgressBar();
                }

                // The clicked button is disabled while the lists load, so it cannot start a second
                // lookup, and both UI outcomes below enable it again.
                DictationViewPhotoBtn = sender as Button;
                DictationViewPhotoBtn.Enabled = false;

                Task.Run(async () =>
                {
                    string photonamelist = string.Empty;
                    #region Online

                    var dictationNameList = await ViewModel.GetDictationPhotoList();

                    // Server names form the start of the list and local names are appended with
                    // commas: for example server "a.jpeg,b.jpeg" plus local entries "c.jpeg" and
                    // "" gives "a.jpeg,b.jpeg,c.jpeg", because empty local entries are skipped.
                    if (dictationNameList != null && dictationNameList.Header != null && !string.IsNullOrEmpty(dictationNameList.AttachmentNamesList))
                    {
                        photonamelist = dictationNameList.AttachmentNamesList;
                    }

                    dictationNameListFromLocal = await ViewModel.GetAllDictationFiles();

                    if (dictationNameListFromLocal != null)
                    {
                        foreach (var item in dictationNameListFromLocal)
                        {
                            if (!string.IsNullOrEmpty(item.PhotoNameList))
                            {
                                if (string.IsNullOrEmpty(photonamelist))
                                {
                                    photonamelist = item.PhotoNameList;
                                }
                                else
                                {
                                    photonamelist = photonamelist + ("," + item.PhotoNameList);
                                }

                            }
                        }
                    }

                    #endregion

                    // These two callbacks are queued in this order, so the dialog is shown and
                    // then dismissed by the next callback once the list is ready.
                    _thisActivity.RunOnUiThread(() =>
                    {
                        DictationUploadProgressBar.Show();
                    });

                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (!string.IsNullOrEmpty(photonamelist))
                        {
                            if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                            {
                                DictationUploadProgressBar.Dismiss();
                            }

                            var ft = FragmentManager;
                            // The viewer gets this fragment, the view model and the merged names;
                            // it is shown only when at least one name exists.
                            var dialog = new DictationPhotoViewerDialogFragment(this, ViewModel, photonamelist);
                            dialog.Show(ft, "Dialog Fragment");
                            DictationViewPhotoBtn.Enabled = true;
                        }
                        else
                        {
                            if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                            {
                                DictationUploadProgressBar.Dismiss();
                            }

                            Toast toast = Toast.MakeText(this.Context as Activity, "Photos Not Available", ToastLength.Short);
                            toast.SetGravity(GravityFlags.Center, 0, 0);
                            toast.Show();
                            DictationViewPhotoBtn.Enabled = true;
                        }
                    });

                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// While a recording is active or paused, asks whether to save and leave. Otherwise it
        /// releases the media objects and calls OnDestroy straight away. Cancel keeps the recording
        /// going.
        /// </summary>
        private void OnDictationBackPressKeyEvent(object sender, string e)
        {
            try
            {
                if (isRecording || isRecordingPaused)
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(ActivityContext);

                    AlertDialog alert = builder.Create();
                    alert.SetTitle("Info");
                    alert.SetCancelable(false);
                    alert.SetCanceledOnTouchOutside(false);
                    alert.SetMessage("Do you want to save and exit dictation");
                    alert.SetIcon(Resource.Drawable.ic_dialog_alert_holo_light);
                    alert.SetButton("OK", (c, ev) =>
                    {
                        Task.Run(async () =>
                        {
                            // The save must finish first. It stops and releases the recorder and
                            // sets it to null, so ReleaseObject afterwards only deals with the
                            // timers and the player.
                            await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.SubmittedToNuance));
                            _thisActivity.RunOnUiThread(() =>
                            {
                                ReleaseObject();
                                // OnDestroy is what pops the schedule back stack and clears the
                                // keep-screen-on flag here.
                                OnDestroy();
                            });
                        });
                        alert.Dismiss();
                    });
                    alert.SetButton2("CANCEL", (c, ev) =>
                    {
                        alert.Dismiss();
                    });
                    alert.Show();
                }
                else
                {
                    ReleaseObject();
                    OnDestroy();
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }
        /// <summary>
        /// Forwards to DictationSubmitMethod, which other callers can also use.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            DictationSubmitMethod();
        }

        /// <summary>
        /// Marks the dictation completed on the server. Offline it only shows a toast. Online it
        /// sends a Dictation with the completed status, the schedule's ids and the current member
        /// id, then hides Submit, stops any player and calls DictationSubmitSuccessAlert.
        /// </summary>
        public void DictationSubmitMethod()
        {


            try
            {
                Task.Run(async () =>
                {


                    if (!await ViewModel._connectionService.CheckOnline())
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(_thisActivity, "No internet connection", ToastLength.Long).Show();

                        });
                    }
                    else
                    {

                        // Requires the schedule to carry an EpisodeId, because .Value throws on a
                        // null id; that exception is raised inside the task and the outer try does
                        // not see it.
                        var dictation = new Core.Model.DB.Dictation
                        {
                            EpisodeId = ViewModel.Parameters.Schedule.EpisodeId.Value,
                            StatusId = Convert.ToInt32(DictationRecordStatus.DictationCompleted),
                            DictationId = ViewModel.Parameters.Schedule.DictationId,
                            EpisodeAppointmentRequestId = ViewModel.Parameters.Schedule.EpisodeAppointmentRequestId,
                            MemberId = Convert.ToInt64(Core.Utility.UserAccount.MemberId)
                        };

                        await ViewModel.UpdateDictationStatus(dictation);

                        _thisActivity.RunOnUiThread(() =>
                        {
                            SubmitButton.Visibility = ViewStates.Gone;

                            if (player != null) player.Stop();
                            currentPlayingFileName = null;

                            // The success dialog appears only if dictationStatus already reads
                            // "dictation completed"; this method does not set that status itself.
                            DictationSubmitSuccessAlert();

                        });

                    }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }


        }

        /// <summary>
        /// Applies the stat checkbox state again whenever the bound dictation list is non-empty; a
        /// null or empty list leaves the checkbox as it is.
        /// </summary>
        private void BindDictationList()
        {
            try
            {

                if (ViewModel.DictationListToBind != null && ViewModel.DictationListToBind.Count > 0)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        EnableDisableStatFile();
                    });
                }

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// The checkbox is enabled and wired only when the view model enables stat files; in both
        /// branches it mirrors ViewModel.IsStatFile when that is not null.
        /// </summary>
        private void EnableDisableStatFile()
        {
            if (ViewModel.IsEnableStatFile != null && ViewModel.IsEnableStatFile == true)
            {
                IsStatFile.Enabled = true;
                // The handler is detached and attached again so repeated calls leave one
                // subscription. Because it is attached before Checked is set, a value that differs
                // from the current check state raises CheckedChange and sends a stat update.
                IsStatFile.CheckedChange -= IsStatFile_CheckedChange;
                IsStatFile.CheckedChange += IsStatFile_CheckedChange;
                if (ViewModel.IsStatFile != null)
                {
                    IsStatFile.Checked = (bool)ViewModel.IsStatFile;
                }
            }
            else
            {
                //not enabling because is stat is coming as null from api

                IsStatFile.Enabled = false;

                if (ViewModel.IsStatFile != null)
                {
                    IsStatFile.Checked = (bool)ViewModel.IsStatFile;
                }
            }
        }

        /// <summary>
        /// Awaits the view model's online check and reports only exceptions; the online result is
        /// not passed back to the caller.
        /// </summary>
        public async Task CheckInternetConnectivity()
        {
            try
            {
                await ViewModel._connectionService.CheckOnline();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        #region Record Dictation Audio in Android
        /// <summary>
        /// Creation and Onclick of Buttons
        /// </summary>
        async void RecordStopNContinueButton_Click(object sender, EventArgs e)
        {
            await DictationRecordSave();
        }
        public async Task DictationRecordSave()
        {
            // Saves the current audio but leaves the dictation open. The "in progress" status
            // means no success dialog, and Submit is shown afterwards so the user can complete it
            // later.
            dictationStatus = "in progress";
            await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.SubmittedToNuance));

            SubmitButton.Visibility = ViewStates.Visible;
        }
        async void RecordStopButton_Click(object sender, EventArgs e)
        {
            await DictationRecordSubmit();
        }

        public async Task DictationRecordSubmit()
        {
            // Setting the status before the save lets StopAndSaveRecording's success path show the
            // completion dialog.
            dictationStatus = "Dictation Completed";
            await StopAndSaveRecording(Convert.ToInt32(DictationRecordStatus.DictationCompleted));
        }

        /// <summary>
        /// Recording controls live in a bottom sheet. It opens only when the activity's audio
        /// permission check passes, and it receives this fragment and the view model. Cancelable
        /// false stops back presses and outside taps from closing it.
        /// </summary>
        void RecordStartButton_Click(object sender, EventArgs e)
        {
            try
            {


                if (_thisActivity.CheckAudioPermissions())
                {
                    Android.Support.V4.App.FragmentTransaction ft = _thisActivity.SupportFragmentManager.BeginTransaction();
                    Android.Support.V4.App.DialogFragment recordbottomSheet = new AudioRecorderBottomSheetFragment(this, null, null, null)
                    {
                        DictationViewModel = this.ViewModel,
                        Cancelable = false
                    };
                    recordbottomSheet.Show(ft, "Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public void StartRecording()
        {
        }
        /// <summary>
        /// Starts a new recording. The target is the view model's recording name in the dictation
        /// folder, deleted first if it already exists. An AAC encoder writing MPEG-4 output from
        /// the microphone is prepared and started, and the elapsed timer begins.
        /// </summary>
        private void PlayRecord()
        {
            try
            {


                txtTimer.Visibility = ViewStates.Gone;
                recordingFileName = ViewModel.GetRecordingFileName;
                fullFilePath = System.IO.Path.Combine(folderPath, recordingFileName);

                recorder = new MediaRecorder();
                if (System.IO.File.Exists(fullFilePath))
                {
                    System.IO.File.Delete(fullFilePath);
                }
                recorder.SetAudioSource(AudioSource.Mic);
                recorder.SetOutputFormat(OutputFormat.Mpeg4);
                recorder.SetAudioEncoder(AudioEncoder.Aac);
                // Bitrate and sampling rate are fixed values. MediaRecorder needs source, format,
                // encoder and output set before Prepare, and Prepare before Start; changing this
                // order makes Prepare or Start throw.
                recorder.SetAudioEncodingBitRate(10000);
                recorder.SetAudioSamplingRate(50000);
                recorder.SetOutputFile(fullFilePath);
                recorder.Prepare();
                recorder.Start();

                // StartTimer only creates the timer; the handler and Start are added here, so each
                // new timer gets exactly one Elapsed handler.
                StartTimer();
                if (timer != null)
                {

                    timer.Elapsed += Timer_Elapsed;
                    timer.Start();
                }

                // Without pause support the start button is disabled while recording, because
                // StartRecorder cannot pause on such versions.
                if (!Common.IsVersionSupportedForPauseRecording)
                {
                    RecordstartButton.Enabled = false;
                }

                isRecording = true;
                RecordstartButton.SetImageResource(Resource.Drawable.ic_play);
                RecordstopButton.Visibility = Android.Views.ViewStates.Gone; //hide stop button, but I recommend using a stop button during recording
                RecordstopNContinueButton.Visibility = ViewStates.Gone;
                SubmitButton.Visibility = ViewStates.Gone;
                // Keeps the screen on during recording; EnableDisableDictationControls and
                // OnDestroy clear the flag.
                _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Toggle for the start control. When recording and pause is supported, it pauses. When not
        /// recording but a recorder exists, it resumes (again only with pause support). With no
        /// recorder, it starts a new recording through PlayRecord.
        /// </summary>
        public void StartRecorder()
        {
            if (isRecording)
            {
                if (Common.IsVersionSupportedForPauseRecording)
                {
                    // The timer stops with the recorder, so the elapsed time shown matches the
                    // audio actually captured.
                    timer.Stop();
                    recorder?.Pause();
                    paused_text.Visibility = ViewStates.Gone;
                    isRecordingPaused = true;
                    RecordstartButton.SetImageResource(Resource.Drawable.ic_play);
                    RecordstopButton.Visibility = Android.Views.ViewStates.Gone;
                    RecordstopNContinueButton.Visibility = ViewStates.Gone;
                    isRecording = false;
                }
            }
            else
            {
                SubmitPhotosBtn.Visibility = ViewStates.Gone;
                // A recorder that exists while isRecording is false is a paused session, so it
                // resumes rather than starting a new file.
                if (recorder != null)
                {
                    if (Common.IsVersionSupportedForPauseRecording)
                    {
                        recorder.Resume();
                        timer.Start();
                        RecordstartButton.SetImageResource(Resource.Drawable.ic_play);
                        paused_text.Visibility = ViewStates.Gone;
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

        /// <summary>
        /// Stops the recording, and retain it to the local database, set the stat bool, and duration, Meaning, IsRecording = true to duration = "00:00" to 00:20
        /// </summary>
        protected async Task StopAndSaveRecording(int StatusId)
        {
            try
            {
                // Attachments are rebuilt first so that photos taken during this session go up
                // together with the audio.
                SaveDictationPhotoList();

                _thisActivity.RunOnUiThread(() =>
                {
                    // Needs the static progress dialog to exist already; OnViewCreated builds it
                    // through LoadProgressBar.
                    DictationUploadProgressBar.Show();
                });

                // The timer is set to null so the next PlayRecord builds a fresh one with a single
                // handler.
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                // With no recorder there is no audio to read or send; only the menus are restored
                // below.
                if (recorder != null)
                {
                    // Stop comes before Release, and the file at fullFilePath is complete only
                    // after Stop, which is why it is read after these calls.
                    recorder.Stop();
                    recorder.Release();
                    recorder = null;
                    isRecording = false;
                    isRecordingPaused = false;

                    // The whole file is read into memory and sent as base64, which grows it by a
                    // third: for example, 300,000 bytes become 400,000 characters.
                    var compressedArrayOfBytes = System.IO.File.ReadAllBytes(fullFilePath);

                    var base64Content = Convert.ToBase64String(compressedArrayOfBytes);

                    var dictationList = await ViewModel.SaveDictation(base64Content, StatusId, fullFilePath, recordingFileName, DictationPhotosList);


                    // Success needs a 200 status code in the response header. Both outcomes reset
                    // the controls and clear the photos, and only success may show the completion
                    // dialog.
                    if (dictationList != null && dictationList.Header != null && dictationList.Header.StatusCode.Equals(200))
                    {
                        EnableDisableDictationControls();
                        DictationSubmitSuccessAlert();
                    }
                    else
                    {
                        EnableDisableDictationControls();
                    }

                }

                _thisActivity.RunOnUiThread(() =>
                {
                    RadialMenuLayout.Visibility = ViewStates.Visible;
                    _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
                });


            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }


        }

        /// <summary>
        /// Shows the success dialog only when dictationStatus, in lower case, equals "dictation
        /// completed". "Dictation Completed" from DictationRecordSubmit matches, while "in
        /// progress", null or empty show nothing.
        /// </summary>
        private void DictationSubmitSuccessAlert()
        {
            try
            {
                if (!string.IsNullOrEmpty(dictationStatus) && dictationStatus.ToLower().Equals("dictation completed"))
                {
                    var transaction = Activity.SupportFragmentManager.BeginTransaction();
                    var dialog = new DictationSuccessAlertDialogFragment();
                    dialog.Show(transaction, "Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Returns the screen to its idle state after a save. It dismisses the progress dialog,
        /// resets the recording controls and the timer text, clears keep-screen-on, empties both
        /// photo lists and the thumbnail strip, and shows the activity menus.
        /// </summary>
        public void EnableDisableDictationControls()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    // Already on the UI thread inside this callback, so the nested call runs at
                    // once and the dialog closes before the controls reset.
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (DictationUploadProgressBar != null && DictationUploadProgressBar.IsShowing)
                        {
                            DictationUploadProgressBar.Dismiss();
                        }
                    });

                    RecordstartButton.Enabled = true;
                    txtTimer.Visibility = ViewStates.Gone;
                    RecordstopButton.Visibility = ViewStates.Gone;
                    RecordstopNContinueButton.Visibility = ViewStates.Gone;
                    paused_text.Visibility = ViewStates.Gone;
                    RecordstartButton.SetImageResource(Resource.Drawable.ic_play);
                    hrs = 0;
                    min = 0;
                    sec = 0;
                    // With all counters at zero the format gives "0:00:00"; minutes and seconds
                    // are padded to two digits, hours are not.
                    txtTimer.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
                    currentPlayingFileName = null;
                    _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    DictationPhotosList.Clear();
                    DictationAddedPhotoList.Clear();
                    DictationMainPhotoLinearLayout.RemoveAllViews();


                    if (DictationMainPhotoLinearLayout.ChildCount <= 0)
                    {
                        DictationMainPhotoLinearLayout.Visibility = ViewStates.Gone;
                    }
                    RadialMenuLayout.Visibility = ViewStates.Visible;
                    _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Duration/Elapsed Timer Methods
        /// </summary>
        private void StartTimer()
        {
            if (timer != null)
            {
                timer = null;
            }
            timer = new System.Timers.Timer();
            // A 1000 ms interval means each Elapsed tick adds one second. System.Timers.Timer
            // raises Elapsed on a thread-pool thread, so Timer_Elapsed sends the text update to
            // the UI thread.
            timer.Interval = (1000);
        }
        /// <summary>
        /// Adds one second and carries over. From 0:59:59, sec reaches 60 and becomes 0 with min
        /// 60, then min becomes 0 with hrs 1, so the display reads 1:00:00.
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

        #endregion

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("IsPlaying", isPlaying);
            base.OnSaveInstanceState(outState);
        }
        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Undoes what OnViewCreated and OnResume set up. It hides the activity's patient header,
        /// disposes the subscriptions, unhooks the back press and the messenger, clears the photo
        /// lists, detaches the click handlers and disposes the photo rows that still hold children,
        /// then shows the activity menus again.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            try
            {
                _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
                _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
                PatientAppointmentOverviewLayout.Visibility = ViewStates.Gone;
                PatientAppointmentOverviewPatientNameText.Visibility = ViewStates.Gone;

                _DictationChanged?.Dispose();

                _DictationRefresh?.Dispose();

                _thisActivity.OnBackPressKeyEvent -= OnDictationBackPressKeyEvent;

                if (_superbillValidationMessage != null)
                {
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<SuperbillValidationMessage>(_superbillValidationMessage);
                }
                DictationPhotosList.Clear();
                DictationAddedPhotoList.Clear();

                RecordstartButton.Click -= RecordStartButton_Click;
                RecordstopButton.Click -= RecordStopButton_Click;
                RecordstopNContinueButton.Click -= RecordStopNContinueButton_Click;
                SubmitButton.Click -= SubmitButton_Click;
                dictationCameraBtn.Click -= DictationCameraBtn_Click;
                DictationPhotoViewBtn.Click -= DictationPhotoViewBtn_Click;
                SubmitPhotosBtn.Click -= SubmitPhotosBtn_Click;


                // Resets a shared flag on Common, so the next screen that checks it sees no PDF
                // loaded.
                Dratador.Mobile.Droid.Utility.Common.IsPdfDocumentLoaded = false;
                IsStatFile.Visibility = ViewStates.Gone;

                try
                {
                    if (DictationMainPhotoLinearLayout != null && DictationMainPhotoLinearLayout.ChildCount > 0)
                    {
                        for (int i = 0; i < DictationMainPhotoLinearLayout.ChildCount; i++)
                        {
                            var photolayout = DictationMainPhotoLinearLayout.GetChildAt(i) as LinearLayout;

                            if (photolayout != null && photolayout.ChildCount > 0)
                            {
                                photolayout.Dispose();
                            }
                        }
                    }
                    RadialMenuLayout.Visibility = ViewStates.Visible;
                    _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
                }
                catch (Exception ex)
                {
                    ViewModel.PostException(ex);
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Passes the activity's stored value as a back stack entry id; with flags 0, entries above
        /// that entry are popped and the entry itself stays. Keep-screen-on is cleared either way.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (_thisActivity.ScheduleBackStackCount > 0)
            {
                FragmentManager.PopBackStack(_thisActivity.ScheduleBackStackCount, 0);
            }

            _thisActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// Opens the photo picker only when video permission is granted, no recording is active or
        /// paused, and no audio is playing; otherwise an info alert says what to stop first.
        /// </summary>
        void DictationCameraBtn_Click(object sender, EventArgs e)
        {
            try
            {


                if (_thisActivity.CheckVideoPermissions())
                {
                    if (isRecording || isRecordingPaused)
                    {
                        // If the flags report a recording but the recorder is null, no alert is
                        // shown and the picker does not open.
                        if (recorder != null)
                        {
                            AlertDialog.Builder playpausebtnclick = new AlertDialog.Builder(_thisActivity);
                            this.playpausebtnclick = playpausebtnclick.Create();
                            this.playpausebtnclick.SetTitle("Info");
                            this.playpausebtnclick.SetCancelable(false);
                            this.playpausebtnclick.SetCanceledOnTouchOutside(false);
                            this.playpausebtnclick.SetMessage("Please stop record before capturing image.");
                            this.playpausebtnclick.SetIcon(Resource.Drawable.ic_dialog_alert_holo_light);
                            this.playpausebtnclick.SetButton("OK", (c, ev) =>
                            {
                            });
                            this.playpausebtnclick.Show();
                        }
                    }
                    else
                    {
                        if (player != null && player.IsPlaying)
                        {
                            AlertDialog.Builder recordstartbtnclick = new AlertDialog.Builder(_thisActivity);
                            this.recordstartbtnclick = recordstartbtnclick.Create();
                            this.recordstartbtnclick.SetTitle("Info");
                            this.recordstartbtnclick.SetCancelable(false);
                            this.recordstartbtnclick.SetCanceledOnTouchOutside(false);
                            this.recordstartbtnclick.SetMessage("Please stop audio play before capturing image..");
                            this.recordstartbtnclick.SetIcon(Resource.Drawable.ic_dialog_alert_holo_light);
                            this.recordstartbtnclick.SetButton("OK", (c, ev) =>
                            {
                            });
                            this.recordstartbtnclick.Show();
                        }
                        else
                        {
                            var transaction = FragmentManager;
                            var dialog = new DictationPhotoPickerDialogFragment(this, ViewModel);
                            dialog.Show(transaction, "submit_tag");
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// From API 24 it returns a content URI from the FileProvider registered under
        /// Common.BundleId, because file URIs can no longer be handed to other apps there. Below 24
        /// it returns a plain file URI. If FileProvider fails, the result is null.
        /// </summary>
        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file)
        {
            Android.Net.Uri uri = null;

            // if we are getting absolute file path like
            // file:///mnt/sdcard/myPicture.jpg then we require FileProvider
            // if it is relative path like /mnt/sdcard/myPicture.jpg we can get Uri with Uri.fromFile(file);
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                try
                {
                    uri = Android.Support.V4.Content.FileProvider.GetUriForFile(_thisActivity.ApplicationContext, Common.BundleId, file);
                }

                catch (Exception ex)
                {
                    ViewModel.PostException(ex);
                }
            }
            else
            {
                uri = Android.Net.Uri.FromFile(file);
            }

            return uri;
        }

        /// <summary>
        /// Handles results from the camera or the gallery. Only Result.Ok is processed, and
        /// isCameraSelected picks the branch. Camera images are decoded, resized and rotated;
        /// gallery picks are resolved to file paths and checked for duplicates.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ContentResolver contentResolver = _thisActivity.ContentResolver;

            if (resultCode == (int)Result.Ok)
            {
                if (isCameraSelected)
                {
                    // Each camera result below a count of 1000 relaunches the capture with the
                    // same output URI and adds one to PIC_CODE, so photos can be taken one after
                    // another until the user cancels.
                    if (PIC_CODE < 1000)
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            var intent = new Intent(MediaStore.ActionImageCapture);
                            intent.PutExtra(MediaStore.ExtraOutput, outputImgUri);
                            StartActivityForResult(intent, 0);
                            PIC_CODE = PIC_CODE + 1;
                        });
                    }
                    try
                    {
                        System.IO.Stream inputStream = null;
                        inputStream = contentResolver.OpenInputStream(outputImgUri);

                        // InSampleSize 2 decodes at half the width and half the height, for
                        // example a 4000x3000 capture becomes 2000x1500.
                        var options = new BitmapFactory.Options
                        {
                            InSampleSize = 2
                        };

                        using (inputStream)
                        using (var bitmap = BitmapFactory.DecodeStream(inputStream, null, options))
                        {
                            var bitmapFinal = bitmap;

                            // Landscape images are rotated 90 degrees so that height is at least
                            // width; for example 2000x1500 becomes 1500x2000.
                            if (bitmapFinal.Width > bitmapFinal.Height)
                            {
                                var matrix = new Matrix();
                                matrix.PostRotate(90);
                                bitmapFinal = global::Android.Graphics.Bitmap.CreateBitmap(bitmapFinal, 0, 0, bitmapFinal.Width, bitmapFinal.Height, matrix, true);
                            }

                            var stream = new MemoryStream();
                            // JPEG at quality 60; the compressed bytes become the saved and
                            // uploaded photo.
                            bitmapFinal.Compress(Bitmap.CompressFormat.Jpeg, 60, stream);
                            imageInByte = stream.ToArray();
                            var photoBase64 = Convert.ToBase64String(imageInByte);

                            // Camera photos get a null original name, so DuplicateImages never
                            // matches them. BindToPhotoListView must run first because it sets the
                            // dictationPhotoName that the save uses.
                            BindToPhotoListView(null);
                            SavingDicPhotoToLocal(dictationPhotoName, imageInByte);
                        }
                    }
                    catch (Exception ex)
                    {
                        ViewModel.PostException(ex);
                    }
                }
                else
                {
                    // ClipData is present when several images were picked. Each URI is resolved to
                    // a file path, and items whose path cannot be resolved are skipped.
                    if (data.ClipData != null)
                    {
                        //Multi Images Selection on Gallery
                        using (ClipData clipData = data.ClipData)
                        {
                            for (int i = 0; i < clipData.ItemCount; i++)
                            {
                                Android.Net.Uri uri = clipData.GetItemAt(i).Uri;
                                var selectedImagePath = GetRealPathFromURI(uri);
                                if (selectedImagePath == null)
                                {
                                    continue;
                                }
                                imageInByte = ImageHelper.ImageToBinary(selectedImagePath);
                                // The original name is the text after the last slash, so
                                // "/storage/emulated/0/DCIM/a.jpg" gives "a.jpg"; a path with no
                                // slash leaves the previous originalFileName in place.
                                int lastSlashPos = selectedImagePath.LastIndexOf('/');
                                if (lastSlashPos != -1)
                                {
                                    originalFileName = selectedImagePath.Substring(lastSlashPos + 1);
                                }
                                DuplicateImages();
                            }
                        }
                    }
                    else
                    {
                        //Single Image selection
                        Android.Net.Uri uri = data.Data;
                        var selectedImagePath = GetRealPathFromURI(uri);
                        if (selectedImagePath == null)
                        {
                            // An unresolved single pick ends handling without adding anything.
                            return;
                        }
                        imageInByte = ImageHelper.ImageToBinary(selectedImagePath);
                        int lastSlashPos = selectedImagePath.LastIndexOf('/');
                        if (lastSlashPos != -1)
                        {
                            originalFileName = selectedImagePath.Substring(lastSlashPos + 1);
                        }
                        DuplicateImages();

                    }
                }

            }
        }

        /// <summary>
        /// Adds the image in imageInByte unless a live entry already has the same originalFileName,
        /// in which case a toast is shown. The comparison is exact and case-sensitive on the name
        /// only, so the same file name from two folders counts as a duplicate.
        /// </summary>
        public void DuplicateImages()
        {
            try
            {
                if (DictationAddedPhotoList.Where(p => p.originalPhotoName != null).ToList().Where(s => s.originalPhotoName.Equals(originalFileName) && s.idDeleted.Equals(false)).FirstOrDefault() != null)
                {
                    Toast.MakeText(_thisActivity, "This image already added", ToastLength.Long).Show();
                    return;
                }

                // The entry is registered first because BindToPhotoListView assigns the GUID name
                // that the save uses.
                BindToPhotoListView(originalFileName);
                byte[] duplicateinmage = imageInByte;
                images.Add(imageInByte);
                SavingDicPhotoToLocal(dictationPhotoName, duplicateinmage);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Registers a new photo entry named by a new GUID plus ".jpeg" and stores that name in
        /// dictationPhotoName for the save that follows; picking the same file twice would still
        /// give two different stored names.
        /// </summary>
        private void BindToPhotoListView(string OriginalFileName)
        {
            try
            {
                dictationPhotoName = System.Guid.NewGuid().ToString() + ".jpeg";

                DictationPhotos photodata = new DictationPhotos();
                photodata.photoname = dictationPhotoName;
                photodata.idDeleted = false;
                photodata.originalPhotoName = OriginalFileName;
                DictationAddedPhotoList.Add(photodata);

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Writes the bytes under PhotoName in the manual dictation folder, replacing any existing
        /// file, then reads the file back, decodes it and adds a thumbnail row. With null bytes any
        /// old file is deleted and nothing is written, so no thumbnail appears.
        /// </summary>
        private void SavingDicPhotoToLocal(string PhotoName, byte[] ImageInByte)
        {
            try
            {
                var photoFileName = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), PhotoName);

                if (File.Exists(photoFileName))
                {
                    File.Delete(photoFileName);
                }

                if (ImageInByte != null)
                {
                    File.WriteAllBytes(photoFileName, ImageInByte);
                }

                var filePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), PhotoName);

                if (File.Exists(filePath))
                {
                    using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader bReader = new BinaryReader(fs))
                        {
                            byte[] bytes = null;
                            try
                            {
                                bytes = bReader.ReadBytes((int)(fs.Length));

                                // Decoding from the stored file means the thumbnail shows the same
                                // bytes that SaveDictationPhotoList will later upload.
                                using (var decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                                {
                                    SaveImagesToList(decodedByte, PhotoName);
                                }

                            }
                            catch (Exception ex)
                            {
                                ViewModel.PostException(ex);
                            }
                            finally
                            {
                                if (bytes != null)
                                {
                                    bytes = null;
                                }
                            }


                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Builds one thumbnail row, a 250x250 image and an 80x80 remove icon both tagged with the
        /// photo file name, appends it to the photo strip and makes the strip and the submit button
        /// visible.
        /// </summary>
        private void SaveImagesToList(Bitmap DecodedByte, string PhotoFileName)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    DictationMainPhotoLinearLayout.Visibility = ViewStates.Visible;
                    SubmitPhotosBtn.Visibility = ViewStates.Visible;


                    LinearLayout SubLinearLayout = new LinearLayout(_thisActivity);
                    SubLinearLayout.Orientation = Orientation.Horizontal;
                    var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
                    layoutParams.SetMargins(10, 10, 10, 10);
                    SubLinearLayout.LayoutParameters = layoutParams;
                    SubLinearLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor("#DCDCDC"));


                    ImageView dictationPhotoView = new ImageView(_thisActivity);
                    var imageParam1 = new RelativeLayout.LayoutParams(250, 250);
                    imageParam1.SetMargins(1, 1, 1, 1);
                    dictationPhotoView.LayoutParameters = imageParam1;
                    dictationPhotoView.SetImageBitmap(DecodedByte);
                    // The tag carries the stored file name, which both the preview and the remove
                    // handler use to find the photo.
                    dictationPhotoView.Tag = PhotoFileName;
                    dictationPhotoView.Click -= DictationPhotoView_Click;
                    dictationPhotoView.Click += DictationPhotoView_Click;

                    ImageView removeImageFromList = new ImageView(_thisActivity);
                    var imageParam2 = new RelativeLayout.LayoutParams(80, 80);
                    removeImageFromList.LayoutParameters = imageParam2;
                    removeImageFromList.Tag = PhotoFileName;
                    removeImageFromList.SetPadding(5, 0, 5, 0);
                    removeImageFromList.SetBackgroundResource(Resource.Drawable.cancel_icon);
                    removeImageFromList.Click -= (externaldictationSender, eArgs) => RemoveImageFromList_Click(externaldictationSender, eArgs, dictationPhotoView, removeImageFromList, SubLinearLayout);
                    // The lambda captures this row's image, icon and container, so the remove
                    // handler clears exactly this row.
                    removeImageFromList.Click += (externaldictationSender, eArgs) => RemoveImageFromList_Click(externaldictationSender, eArgs, dictationPhotoView, removeImageFromList, SubLinearLayout);


                    SubLinearLayout.AddView(dictationPhotoView);
                    SubLinearLayout.AddView(removeImageFromList);
                    DictationMainPhotoLinearLayout.AddView(SubLinearLayout);
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Reads the stored file name from the view's tag and opens the preview dialog with it and
        /// the view model.
        /// </summary>
        private void DictationPhotoView_Click(object sender, EventArgs e)
        {
            try
            {
                string dictationPhotoName = ((ImageView)sender).Tag.ToString();

                var transaction = _thisActivity.SupportFragmentManager;
                var dialog = new DictationPhotoPreviewDialogFragment(dictationPhotoName, ViewModel);
                dialog.Show(transaction, "DictationViewPhotoDialogFragment");
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Removes one photo. The matching entry is marked deleted and loses its original name, so
        /// the same file can be picked again. The row is removed from the strip and the stored file
        /// is deleted. When no live entries remain, the list is cleared.
        /// </summary>
        private void RemoveImageFromList_Click(object sender, EventArgs e, ImageView imageView, ImageView DeleteIcon, LinearLayout linearLayout)
        {
            try
            {
                ImageView image = sender as ImageView;
                string itemname = image.Tag.ToString();

                DictationPhotos photo = DictationAddedPhotoList.Where(ed => ed.photoname.Equals(itemname)).FirstOrDefault();
                if (photo != null)
                {
                    photo.idDeleted = true;
                    photo.originalPhotoName = null;
                }

                _thisActivity.RunOnUiThread(() =>
                {
                    imageView.SetImageBitmap(null);
                    DeleteIcon.SetBackgroundResource(0);
                    DictationMainPhotoLinearLayout.RemoveView(linearLayout);
                });

                // Click handlers run on the UI thread, where RunOnUiThread runs immediately, so
                // the row is already removed when this count is read.
                if (DictationMainPhotoLinearLayout.ChildCount <= 0)
                {
                    DictationMainPhotoLinearLayout.Visibility = ViewStates.Gone;
                    SubmitPhotosBtn.Visibility = ViewStates.Gone;
                }
                if (DictationAddedPhotoList.Where(s => s.idDeleted.Equals(false)).ToList().Count == 0)
                {
                    DictationAddedPhotoList.Clear();
                }

                var filePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), itemname);
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Turns a picked content or file URI into a file-system path for ImageHelper. On API 19
        /// and later, document URIs are split by provider; other content URIs go through the _data
        /// column, and file URIs give their own path. Returns null when no rule applies or on any
        /// exception.
        /// </summary>
        private string GetRealPathFromURI(Android.Net.Uri uri)
        {

            try
            {
                if (((int)Build.VERSION.SdkInt >= 19) && DocumentsContract.IsDocumentUri(_thisActivity, uri))
                {
                    // ExternalStorageProvider
                    if (isExternalStorageDocument(uri))
                    {
                        string docId = DocumentsContract.GetDocumentId(uri);
                        char[] chars = { ':' };
                        // Document ids have the form "type:rest": "primary:DCIM/a.jpg" gives type
                        // "primary" and the path DCIM/a.jpg under the external storage root; other
                        // types fall through to null.
                        string[] split = docId.Split(chars);
                        string type = split[0];

                        if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                        {
                            return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                        }
                    }
                    else if (isDownloadsDocument(uri))
                    {
                        string id = DocumentsContract.GetDocumentId(uri);
                        // Downloads ids with "raw:" carry the path after four characters, and
                        // "msf:" ids are looked up in the external files table. Any other id is
                        // parsed as a number, so a non-numeric id throws into the catch and the
                        // result is null.
                        if (id.StartsWith("raw:", StringComparison.Ordinal))
                            return id.Substring(4);
                        if (id.StartsWith("msf:", StringComparison.Ordinal))
                            return getDataColumn(_thisActivity, MediaStore.Files.GetContentUri("external"), "_id=?", new string[] { id.Substring(4) });
                        Android.Net.Uri contentUri = ContentUris.WithAppendedId(
                                Android.Net.Uri.Parse("content://downloads/public_downloads"), long.Parse(id));
                        return getDataColumn(_thisActivity, contentUri, null, null);
                    }
                    else if (isMediaDocument(uri))
                    {
                        // Media ids split like "image:42" into a type and a row id; the type picks
                        // the images, video or audio table that the id is looked up in.
                        string docId = DocumentsContract.GetDocumentId(uri); char[] chars = { ':' };
                        string[] split = docId.Split(chars);
                        string type = split[0];
                        Android.Net.Uri contentUri = null;
                        if ("image".Equals(type))
                        {
                            contentUri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
                        }
                        else if ("video".Equals(type))
                        {
                            contentUri = Android.Provider.MediaStore.Video.Media.ExternalContentUri;
                        }
                        else if ("audio".Equals(type))
                        {
                            contentUri = Android.Provider.MediaStore.Audio.Media.ExternalContentUri;
                        }

                        string selection = "_id=?";
                        string[] selectionArgs = new string[] {
        split[1]
    };

                        return getDataColumn(_thisActivity, contentUri, selection, selectionArgs);
                    }
                }
                else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
                {
                    // For the photos-app authority the last path segment is returned as the path
                    // without any query.
                    if (isGooglePhotosUri(uri))
                    {
                        return uri.LastPathSegment;
                    }
                    return getDataColumn(_thisActivity, uri, null, null);
                }
                // File
                else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
                {
                    return uri.Path;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
            return null;
        }

        /// <summary>
        /// Queries the "_data" column of the first matching row and returns it, or null when the
        /// cursor is null or empty; GetColumnIndexOrThrow throws if the provider has no such
        /// column, and the cursor is closed in every case.
        /// </summary>
        public static string getDataColumn(Android.Content.Context context, Android.Net.Uri uri, string selection, string[] selectionArgs)
        {
            ICursor cursor = null;
            string column = "_data";
            string[] projection = new string[]
            {
                column
            };
            try
            {
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
                if (cursor != null && cursor.MoveToFirst())
                {
                    int index = cursor.GetColumnIndexOrThrow(column);
                    return cursor.GetString(index);
                }
            }
            finally
            {
                if (cursor != null)
                    cursor.Close();
            }
            return null;
        }

        /// <summary>
        /// Each of these tests compares the URI authority with one fixed provider authority string,
        /// ordinal and case-sensitive; a null authority gives false.
        /// </summary>
        public static bool isExternalStorageDocument(Android.Net.Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }
        public static bool isDownloadsDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }
        public static bool isMediaDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }
        public static bool isGooglePhotosUri(Android.Net.Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }

        /// <summary>
        /// Rebuilds DictationPhotosList from scratch. Each entry not marked deleted, whose file
        /// exists and is non-empty, becomes a base64 "image/jpeg" attachment named by its GUID file
        /// name. Missing or empty files are skipped, and a failed read skips only that photo.
        /// </summary>
        public void SaveDictationPhotoList()
        {
            try
            {
                if (DictationPhotosList != null)
                {
                    DictationPhotosList.Clear();
                }



                foreach (var item in DictationAddedPhotoList.Where(s => s.idDeleted.Equals(false)).ToList())
                {
                    string filePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), item.photoname);

                    if (File.Exists(filePath))
                    {
                        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            using (BinaryReader bReader = new BinaryReader(fs))
                            {
                                if (fs.Length > 0)
                                {
                                    try
                                    {
                                        string base64 = string.Empty;

                                        base64 = System.Convert.ToBase64String(bReader.ReadBytes((int)fs.Length));

                                        Core.Model.Attachment attachment = new Core.Model.Attachment
                                        {
                                            Content = base64,
                                            Name = item.photoname,
                                            AttachmentType = "image/jpeg"
                                        };

                                        DictationPhotosList.Add(attachment);
                                    }
                                    catch (Exception ex)
                                    {
                                        ViewModel.PostException(ex);
                                    }
                                }

                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Stops and frees the timers, the player and the recorder, clears the recording flags and
        /// the playing file name; each step is guarded by a null check, so a second call skips
        /// objects already released.
        /// </summary>
        public void ReleaseObject()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }

            if (seekTimer != null)
            {
                seekTimer.Stop();
                seekTimer.Dispose();
                seekTimer = null;
            }

            if (player != null)
            {
                player.Stop();
                player.Release();
                player = null;
            }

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

        /// <summary>
        /// Handles the superbill result from the messenger. With a physical file name it opens the
        /// PDF dialog with the name and base64 content. Without one, it shows a toast only when the
        /// superbill is not configured; otherwise nothing happens.
        /// </summary>
        private void OnSuperbillValidationMessage(SuperbillValidationMessage message)
        {
            try
            {
                if (message.SuperbillInfo != null && !string.IsNullOrEmpty(message.SuperbillInfo.PhysicalFileName))
                {
                    var transaction = _thisActivity.SupportFragmentManager;

                    var dialog = new PdfFragment(message.SuperbillInfo.PhysicalFileName, message.SuperbillInfo.Base64Content);
                    dialog.Show(transaction, "Pdf_tag");
                }
                else if (!message.IsSuperbillConfigured)
                {
                    fragmentActivity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(_thisActivity, "Super bill is not configured for this appointment.", ToastLength.Long).Show();
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
    }
}
