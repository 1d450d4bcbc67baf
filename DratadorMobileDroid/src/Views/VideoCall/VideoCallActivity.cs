/*
 * Runs a multiparty OpenTok video call screen for an appointment. A background task asks the view
 * model for the app, session and token ids. With those the activity builds and connects a Session,
 * publishes the local camera once connected, and places up to four remote streams into fixed view
 * slots. The activity is itself the publisher, session and signal listener, so OpenTok callbacks
 * and button handlers share the state in mSession, mPublisher, mSubscribers and sessionConnected.
 * Roles parsed from each stream's JSON connection data decide which end-call options appear and
 * which status id is posted through the view model, and those posts go out one at a time. A
 * one-second timer starts when a remote stream arrives, and a connectivity message subscription
 * shows a toast when the network drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Opentok.Android;
using Newtonsoft.Json;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Services.Dialog;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Droid.Views.VideoCall;

using MvvmCross;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    /// <summary>
    /// Activity that hosts the call. It implements the publisher, session and signal listener
    /// interfaces itself, so the OpenTok callbacks further down run on this instance and read and
    /// write the same fields as the button handlers.
    /// </summary>
    [Activity(Label = "VideoCallActivity", Theme = "@style/MyTheme.Base")]
    public class VideoCallActivity : MvxAppCompatActivity<VideoChatViewModel>, Com.Opentok.Android.PublisherKit.IPublisherListener, Com.Opentok.Android.Session.ISessionListener, Com.Opentok.Android.Session.ISignalListener
    {

        /// <summary>
        /// Toggled by OnInternetConnectivityStateChangeMessage. While true, a message reporting no
        /// connection shows a toast and sets it to false. While false, any message only sets it
        /// back to true.
        /// </summary>
        public bool IsActive; //Used to show internet connection error message.
        protected const int MaxLocalVideoDimension = 150;

        private MvxSubscriptionToken _internetConnectivityStatusChangedMessageToken;

        /// <summary>
        /// Seconds part of the call timer. With min and hrs it is advanced on each VideoCallTimer
        /// tick, and StartTimer never resets it, so a replaced timer continues from the previous
        /// count.
        /// </summary>
        int sec = 0;
        /// <summary>
        /// Lets one status post run at a time. This way the id and event name that one
        /// UpdateVideoCallStatus task writes to the view model are not overwritten by another task
        /// before PostVirtualDetails sends them.
        /// </summary>
        private readonly SemaphoreSlim virtualDetailsLock = new SemaphoreSlim(1, 1);
        public List<string> GroupMembersList;

        TextView VideoCallMemberName, VideoCallDisplayAlert, VideoChatTimerText, VideoChatPatientInfoText, VideoCallUploadFileText;


        Dialog VideoCallEndCallDialogView;  //Dialog for Ending Call

        EditText CancelAppointmentCaptureText;
        /// <summary>
        /// Created by StartTimer with a 1000 ms interval and started in HideSubscriberAlertText.
        /// DisconnectSession stops it and sets it to null.
        /// </summary>
        System.Timers.Timer VideoCallTimer; //Timer for Timer functon in Video call

        int hrs, min;
        /// <summary>
        /// Log tag used by the publisher callbacks.
        /// </summary>
        private static string TAG = "simple-multiparty";
        /// <summary>
        /// Number of remote video slots. StartVideoCallSession builds this many SubscriberContainer
        /// entries, looking up layout ids with suffixes 0 to 3.
        /// </summary>
        private int MAX_NUM_SUBSCRIBERS = 4;
        /// <summary>
        /// Built and connected in StartVideoCallSession and set to null in OnDisconnected.
        /// OnResume, OnPause and the signal sends check it for null first.
        /// </summary>
        private Com.Opentok.Android.Session mSession;
        /// <summary>
        /// Local camera stream. It is created in OnConnected and cleared by DisconnectSession, and
        /// the mute, swap and end-call handlers treat null as not publishing.
        /// </summary>
        private Com.Opentok.Android.Publisher mPublisher;
        /// <summary>
        /// Fixed-size slot list. A slot is free when its subscriber is null, and slots are reused
        /// rather than removed.
        /// </summary>
        private List<SubscriberContainer> mSubscribers;
        private RelativeLayout mPublisherViewContainer;
        /// <summary>
        /// Set true in OnConnected and false at the start of teardown in DisconnectSession, so a
        /// second DisconnectSession call returns at its guard.
        /// </summary>
        private bool sessionConnected;

        ImageView MuteVideo, MuteAudio, EndVideoCall;

        private VideoCallPatientRescheduleDialog _videoCallPatientRescheduleDialog;

        private VideoCallTelemedicineFupDialogFragment
            _videoCallTelemedicineFupDialogFragment;
        /// <summary>
        /// Set just before this device broadcasts the "connection"/"disconnected" signal.
        /// OnSignalReceived then ignores the next signal it receives and clears the flag, so that
        /// signal does not trigger a second disconnect here.
        /// </summary>
        public bool IsRescheduleOrEndAppointment;

        /// <summary>
        /// Binds the views, picks which action link is shown by login type, subscribes to
        /// connectivity messages and then starts joining the call. The body is wrapped so a failure
        /// is reported through PostException.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ActivityVideoCallView);

                VideoChatTimerText = FindViewById<TextView>(Resource.Id.VideoCallTimer);
                VideoCallDisplayAlert = FindViewById<TextView>(Resource.Id.DisplayAlert);
                VideoCallDisplayAlert.Elevation = 20;

                //DataBinding
                VideoCallMemberName = FindViewById<TextView>(Resource.Id.VideoCallMemberName);
                // The name is assigned once from the view model when the activity is created.
                VideoCallMemberName.Text = ViewModel.DisplayName;
                VideoChatPatientInfoText = FindViewById<TextView>(Resource.Id.VideoCallPatientInfoText);
                VideoCallUploadFileText = FindViewById<TextView>(Resource.Id.VideoCallUploadFileText);

                // Non-patient users get the patient-information link and patient users get the
                // upload link. Only the visible link gets a click handler.
                if (!Constants.IsPatientLogin)
                {
                    VideoChatPatientInfoText.Visibility = ViewStates.Visible;
                    VideoCallUploadFileText.Visibility = ViewStates.Gone;
                    // Removing before adding leaves a single handler attached if this code runs
                    // again on the same view.
                    VideoChatPatientInfoText.Click -= VideoChatPatientInfoText_Click;
                    VideoChatPatientInfoText.Click += VideoChatPatientInfoText_Click;
                }
                else
                {
                    VideoChatPatientInfoText.Visibility = ViewStates.Gone;
                    VideoCallUploadFileText.Visibility = ViewStates.Visible;
                    VideoCallUploadFileText.Click -= VideoCallUploadFileText_Click;
                    VideoCallUploadFileText.Click += VideoCallUploadFileText_Click;
                }

                // Subscribes before the call starts, so connectivity changes during setup are
                // handled too.
                RegisterPublishMessages();


                // Returns at once, because the credential fetch and session start happen on a
                // background task.
                JoinVideoCall();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Forwards each activity result to the fragment registered under this tag, passing the
        /// Result enum as its int value.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            var fragments = SupportFragmentManager.FindFragmentByTag("dratador.mobile.droid.views.VideoCallUploadedFilesViewingDialogFragment");
            fragments.OnActivityResult(requestCode, Convert.ToInt32(resultCode), data);
        }
        /// <summary>
        /// Patient-only link that opens the document upload screen through the view model.
        /// </summary>
        private void VideoCallUploadFileText_Click(object sender, EventArgs e)
        {
            try
            {
                ViewModel.NavigateToDocumentUploadViewModel();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Fetches the call credentials off the UI thread. When GetAppointmentVideoChat reports
        /// success, StartVideoCallSession runs and moves back to the UI thread itself; otherwise
        /// the error alert is shown. The catch here only covers starting the task, not the awaited
        /// work inside it.
        /// </summary>
        private void JoinVideoCall()
        {
            try
            {
                Task.Run(async () =>
                {
                    if (await ViewModel.GetAppointmentVideoChat())
                    {
                        StartVideoCallSession();
                    }
                    else
                    {
                        ShowVideoCallConnectionErrorAlert();
                    }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Needs the app id, session id and token id from VideoChatModel. With all three non-empty
        /// it builds the session, registers this activity for session and signal callbacks, starts
        /// connecting with the token, wires the control buttons and builds the subscriber slots. If
        /// any id is missing, the activity finishes and shows a retry toast.
        /// </summary>
        public void StartVideoCallSession()
        {
            try
            {
                // Runs on the UI thread because it is called from the background task in
                // JoinVideoCall and touches views.
                RunOnUiThread(() =>
                                 {
                                     if (!string.IsNullOrEmpty(ViewModel.VideoChatModel.AppId) && !string.IsNullOrEmpty(ViewModel.VideoChatModel.SessionId) && !string.IsNullOrEmpty(ViewModel.VideoChatModel.TokenId))
                                     {
                                         mSession = new Com.Opentok.Android.Session.Builder(this, ViewModel.VideoChatModel.AppId, ViewModel.VideoChatModel.SessionId).Build();
                                         mSession.SetSessionListener(this);
                                         mSession.SetSignalListener(this);

                                         // Connecting completes later, in OnConnected, which is
                                         // where the publisher is created. That is why the
                                         // publisher container is looked up here and the handlers
                                         // below check for a null publisher.
                                         mSession.Connect(ViewModel.VideoChatModel.TokenId);

                                         mPublisherViewContainer = FindViewById<RelativeLayout>(Resource.Id.publisherview);

                                         // The swap, mute and end-call handlers are detached and
                                         // re-attached so that repeated calls do not stack them.
                                         Button SwapCamera = FindViewById<Button>(Resource.Id.videoCallSwapCamera);
                                         SwapCamera.Click -= SwapCamera_Click;
                                         SwapCamera.Click += SwapCamera_Click;

                                         MuteVideo = FindViewById<ImageView>(Resource.Id.videoCallMuteVideo);
                                         MuteVideo.SetImageResource(Resource.Drawable.VideoCallCameroOnImage);
                                         // The tag records the drawable id of the icon shown, and
                                         // MuteVideo_Click reads it to decide which way to toggle.
                                         MuteVideo.Tag = Resource.Drawable.VideoCallCameroOnImage;
                                         MuteVideo.Click -= MuteVideo_Click;
                                         MuteVideo.Click += MuteVideo_Click;

                                         MuteAudio = FindViewById<ImageView>(Resource.Id.videoCallMuteAudio);
                                         MuteAudio.SetImageResource(Resource.Drawable.VideoCallMuteOnImage);
                                         MuteAudio.Tag = Resource.Drawable.VideoCallMuteOnImage;

                                         MuteAudio = FindViewById<ImageView>(Resource.Id.videoCallMuteAudio);
                                         MuteAudio.SetImageResource(Resource.Drawable.VideoCallMuteOnImage);
                                         MuteAudio.Tag = Resource.Drawable.VideoCallMuteOnImage;
                                         MuteAudio.Click -= MuteAudio_Click;
                                         MuteAudio.Click += MuteAudio_Click;

                                         EndVideoCall = FindViewById<ImageView>(Resource.Id.videoCallEndCall);
                                         EndVideoCall.Click -= EndVideoCall_Click;
                                         EndVideoCall.Click += EndVideoCall_Click;

                                         // One slot per index. Each slot pairs a video container
                                         // with its audio toggle, and its subscriber starts as
                                         // null, meaning free.
                                         mSubscribers = new List<SubscriberContainer>();
                                         for (int i = 0; i < MAX_NUM_SUBSCRIBERS; ++i)
                                         {
                                             // For i = 0 this looks up the ids named
                                             // subscriberview0 and toggleAudioSubscriber0 in this
                                             // package. The Java Integer only formats the index.
                                             int resId = Resources.GetIdentifier("subscriberview" + new Java.Lang.Integer(i).ToString(), "id", this.PackageName);
                                             int resaudioId = Resources.GetIdentifier("toggleAudioSubscriber" + new Java.Lang.Integer(i).ToString(), "id", this.PackageName);
                                             mSubscribers.Add(new SubscriberContainer(FindViewById<RelativeLayout>(resId),
                                                     FindViewById<ToggleButton>(resaudioId), null));
                                         }
                                     }
                                     else
                                     {
                                         Finish();
                                         Toast.MakeText(this, "Please try again.", ToastLength.Long).Show();
                                     }
                                 });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Non-patient link that opens the patient demographics screen.
        /// </summary>
        private void VideoChatPatientInfoText_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToClinicalPatientDemographicsViewModel();
        }
        /// <summary>
        /// Does nothing before OnConnected creates the publisher or after DisconnectSession clears
        /// it. Otherwise it switches the publisher to the next camera.
        /// </summary>
        private void SwapCamera_Click(object sender, EventArgs e)
        {
            if (mPublisher == null)
            {
                return;
            }


            mPublisher.CycleCamera();
        }

        private void MuteVideo_Click(object sender, EventArgs e)
        {
            if (mPublisher == null)
            {
                return;
            }


            // The tag holds the drawable id of the icon shown, so the icon also records the state.
            // A camera-on tag means video is being sent and a click turns it off; any other tag
            // turns it back on.
            int tag = (int)(sender as ImageView).Tag;
            if (tag == Resource.Drawable.VideoCallCameroOnImage)
            {
                mPublisher.PublishVideo = false;
                MuteVideo.SetImageResource(Resource.Drawable.VideoCallCameroOffImage);
                MuteVideo.Tag = Resource.Drawable.VideoCallCameroOffImage;
            }
            else
            {
                mPublisher.PublishVideo = true;
                MuteVideo.SetImageResource(Resource.Drawable.VideoCallCameroOnImage);
                MuteVideo.Tag = Resource.Drawable.VideoCallCameroOnImage;
            }
        }

        /// <summary>
        /// Same tag-based toggle as MuteVideo_Click, applied to PublishAudio with the mute-on and
        /// mute-off icons.
        /// </summary>
        private void MuteAudio_Click(object sender, EventArgs e)
        {
            if (mPublisher == null)
            {
                return;
            }

            int tag = (int)(sender as ImageView).Tag;
            if (tag == Resource.Drawable.VideoCallMuteOnImage)
            {
                mPublisher.PublishAudio = false;
                MuteAudio.SetImageResource(Resource.Drawable.VideoCallMuteOffImage);
                MuteAudio.Tag = Resource.Drawable.VideoCallMuteOffImage;
            }
            else
            {
                mPublisher.PublishAudio = true;
                MuteAudio.SetImageResource(Resource.Drawable.VideoCallMuteOnImage);
                MuteAudio.Tag = Resource.Drawable.VideoCallMuteOnImage;
            }
        }

        /// <summary>
        /// End Video call
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndVideoCall_Click(object sender, EventArgs e)
        {
            // For non-patient logins: with no publisher and no occupied slot, the activity
            // disconnects and closes; with a publisher, the end-call options dialog opens. For
            // patient logins the button acts only while publishing with no remote streams. It then
            // posts status 4 with "Closed" before leaving. HideSubscriberAlertText disables this
            // button for patients once a stream arrives.
            try
            {
                if (!Constants.IsPatientLogin)
                {
                    if (mPublisher == null)
                    {
                        // Counts occupied slots. With the publisher gone and nobody left, there is
                        // no dialog to show, so the activity just leaves.
                        if (mSubscribers.Where(s => s.subscriber != null).Count() == 0)
                        {
                            DisconnectSession();
                            Finish();
                        }
                    }
                    else
                    {
                        ShowVideoCallEndDialogView();
                    }
                }
                else
                {
                    if (mPublisher != null)
                    {
                        if (mSubscribers.Where(s => s.subscriber != null).Count() == 0)
                        {
                            UpdateVideoCallStatus(4, "Closed");
                            DisconnectSession();
                            Finish();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        // Showing the dialog for call ending
        private void ShowVideoCallEndDialogView()
        {
            // Builds a new dialog on each call and stores it in VideoCallEndCallDialogView, which
            // the button handlers and HideSubscriberAlertText dismiss through the field. Button
            // visibility depends on the number of remote streams and on this device's own role.
            // Buttons not switched here keep the visibility set in the layout.
            try
            {
                RunOnUiThread(() =>
                {
                    VideoCallEndCallDialogView = new Dialog(this);
                    VideoCallEndCallDialogView.SetContentView(Resource.Layout.activity_video_call_end_dialog);
                    VideoCallEndCallDialogView.SetCanceledOnTouchOutside(false);
                    TextView EndAppointmentBtn = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.btnEndAppointment);
                    TextView RescheduleAppointmentBtn = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.btnRescheduleAppointment);
                    TextView LeaveAloneAppointmentBtn = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.btnLeaveAloneAppointment);
                    TextView ReconnectAppointmentBtn = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.reconnectBtn);
                    TextView NeverMindAppointmentBtn = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.btnNeverMindAppointment);
                    TextView vwLeaveAloneAppointment = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.vwLeaveAloneAppointment);
                    TextView VideoCallendCall = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.videocallEndCall);
                    View vwvideocallEndCall = VideoCallEndCallDialogView.FindViewById<View>(Resource.Id.vwvideocallEndCall);

                    TextView WaitingForProviderBtn = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.waitingforprovider);
                    View vwwaitingforprovider = VideoCallEndCallDialogView.FindViewById<View>(Resource.Id.vwwaitingforprovider);

                    TextView OnHold = VideoCallEndCallDialogView.FindViewById<TextView>(Resource.Id.onhold);
                    View vwonHold = VideoCallEndCallDialogView.FindViewById<View>(Resource.Id.vwonHold);

                    if (mSubscribers != null)
                    {
                        // Leave-alone disconnects without posting a status. It is offered only
                        // when at least two slots hold a subscriber; with one or none it is hidden
                        // along with its divider view.
                        if (mSubscribers.Where(s => s.subscriber != null).Count() >= 2)
                        {
                            LeaveAloneAppointmentBtn.Visibility = ViewStates.Visible;
                            vwLeaveAloneAppointment.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            LeaveAloneAppointmentBtn.Visibility = ViewStates.Gone;
                            vwLeaveAloneAppointment.Visibility = ViewStates.Gone;
                        }
                    }
                    // Connection data is parsed as JSON into MemberRole. If any link in this chain
                    // is null, no role-specific button is changed.
                    if (mPublisher != null && mPublisher.Stream != null && mPublisher.Stream.Connection != null && mPublisher.Stream.Connection.Data != null)
                    {
                        MemberRole DataObj = JsonConvert.DeserializeObject<MemberRole>(mPublisher.Stream.Connection.Data);
                        // Providers see the waiting-for-checkout option, the videocallEndCall
                        // view.
                        if (DataObj.RoleName == "Provider")
                        {
                            VideoCallendCall.Visibility = ViewStates.Visible;
                            vwvideocallEndCall.Visibility = ViewStates.Visible;
                        }
                        if (DataObj.RoleName == "Patient")
                        {
                            OnHold.Visibility = ViewStates.Gone;
                            vwonHold.Visibility = ViewStates.Gone;
                        }
                        // A support member sees waiting-for-provider only while no remote stream
                        // has the Provider role. The loop hides the option as soon as one is
                        // found.
                        if (DataObj.RoleName == "Support")
                        {
                            WaitingForProviderBtn.Visibility = ViewStates.Visible;
                            vwwaitingforprovider.Visibility = ViewStates.Visible;
                            foreach (var item in mSubscribers)
                            {
                                if (item != null && item.subscriber != null && item.subscriber.Stream.Connection.Data != null)
                                {
                                    MemberRole objSubscriberRole = JsonConvert.DeserializeObject<MemberRole>(item.subscriber.Stream.Connection.Data);
                                    if (objSubscriberRole.RoleName == "Provider")
                                    {
                                        WaitingForProviderBtn.Visibility = ViewStates.Gone;
                                        vwwaitingforprovider.Visibility = ViewStates.Gone;
                                    }
                                }
                            }
                        }

                    }

                    // Showing the dialog before attaching handlers is fine: this whole block runs
                    // in one UI-thread pass, so no click is processed in between.
                    VideoCallEndCallDialogView.Show();

                    // The lambda passes the dialog instance along, so EndAppointmentBtn_Click
                    // dismisses the dialog it was opened from.
                    EndAppointmentBtn.Click -= (object btnender, EventArgs evg) => { EndAppointmentBtn_Click(btnender, evg, VideoCallEndCallDialogView); };
                    EndAppointmentBtn.Click += (object btnender, EventArgs evg) => { EndAppointmentBtn_Click(btnender, evg, VideoCallEndCallDialogView); };
                    RescheduleAppointmentBtn.Click -= RescheduleAppointmentBtn_Click;
                    RescheduleAppointmentBtn.Click += RescheduleAppointmentBtn_Click;
                    LeaveAloneAppointmentBtn.Click -= LeaveAloneAppointmentBtn_Click;
                    LeaveAloneAppointmentBtn.Click += LeaveAloneAppointmentBtn_Click;
                    ReconnectAppointmentBtn.Click -= ReconnectAppointmentBtn_Click;
                    ReconnectAppointmentBtn.Click += ReconnectAppointmentBtn_Click;
                    NeverMindAppointmentBtn.Click -= NeverMindAppointmentBtn_Click;
                    NeverMindAppointmentBtn.Click += NeverMindAppointmentBtn_Click;
                    VideoCallendCall.Click -= WaitingForCheckOut_Click;
                    VideoCallendCall.Click += WaitingForCheckOut_Click;
                    WaitingForProviderBtn.Click -= WaitingForProviderBtn_Click;
                    WaitingForProviderBtn.Click += WaitingForProviderBtn_Click;
                    OnHold.Click -= OnHoldBtn_Click;
                    OnHold.Click += OnHoldBtn_Click;
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Closes the dialog, then GetOnHoldStatusID works out and posts the on-hold status and
        /// leaves the call.
        /// </summary>
        private void OnHoldBtn_Click(object sender, EventArgs e)
        {
            try
            {
                VideoCallEndCallDialogView.Dismiss();
                GetOnHoldStatusID();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// When clcking the button in dialog for waiting checkout
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingForCheckOut_Click(object sender, EventArgs e)
        {
            // Provider option. It posts status 228 with "Waiting for checkout", then tears down
            // the session and closes. The post runs on a background task, so Finish does not wait
            // for it.
            try
            {
                VideoCallEndCallDialogView.Dismiss();
                UpdateVideoCallStatus(228, "Waiting for checkout");
                DisconnectSession();
                Finish();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// When clcking the button in dialog for waiting provider
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitingForProviderBtn_Click(object sender, EventArgs e)
        {
            // Support option, shown while no provider stream is present. It posts status 229 with
            // "Waiting for provider" and leaves the call the same way.
            try
            {
                VideoCallEndCallDialogView.Dismiss();
                UpdateVideoCallStatus(229, "Waiting for provider");
                DisconnectSession();
                Finish();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Dismisses the dialog first, then posts appointment status 39 off the UI thread. Only
        /// when that returns true does it go back to the UI thread and act. It sets the own-signal
        /// flag, broadcasts the disconnect signal so other members leave, posts call status 39 and
        /// tears down the session. It then asks, through a non-cancelable dialog, whether to
        /// schedule a follow-up. When the post returns false, the call simply continues.
        /// </summary>
        private void EndAppointmentBtn_Click(object sender, EventArgs e, Dialog videoCallEndCallDialogView)
        {
            videoCallEndCallDialogView.Dismiss();
            try
            {
                Task.Run(async () =>
                          {
                              if (await ViewModel.PostUpdateAppointmentStatus(string.Empty, 39))
                              {
                                  RunOnUiThread(() =>
                                  {
                                      IsRescheduleOrEndAppointment = true;
                                      if (mSession != null)
                                          mSession.SendSignal("connection", "disconnected");
                                      UpdateVideoCallStatus(39, "Disconnect and Checkout");
                                      DisconnectSession();

                                      Dialog VideoCallFUPDialogView = new Dialog(this);
                                      VideoCallFUPDialogView.SetContentView(Resource.Layout.activity_video_call_fup_dialog);
                                      VideoCallFUPDialogView.SetCancelable(false);
                                      VideoCallFUPDialogView.SetCanceledOnTouchOutside(false);
                                      Button FUPYes = VideoCallFUPDialogView.FindViewById<Button>(Resource.Id.btnFupYes);
                                      Button FUPNo = VideoCallFUPDialogView.FindViewById<Button>(Resource.Id.btnFupNo);

                                      // Yes opens the follow-up fragment, handing it the view
                                      // model and this activity. The activity is not finished
                                      // here.
                                      FUPYes.Click += (object a, EventArgs b) =>
                                      {
                                          VideoCallFUPDialogView.Dismiss();
                                          Android.Support.V4.App.FragmentManager m = SupportFragmentManager;
                                          _videoCallTelemedicineFupDialogFragment =
                                              new VideoCallTelemedicineFupDialogFragment(ViewModel, this);
                                          _videoCallTelemedicineFupDialogFragment.Cancelable = false;
                                          _videoCallTelemedicineFupDialogFragment.Show(m, "videoCallTelemedicineFupDialogFragement");
                                      };
                                      // No closes the activity and navigates to the telemedicine
                                      // view or the schedule, depending on
                                      // Common.IsVideoCallFromTelemedicine, which OnDestroy later
                                      // resets to false.
                                      FUPNo.Click += (object a, EventArgs b) =>
                                      {
                                          VideoCallFUPDialogView.Dismiss();
                                          Finish();
                                          if (Common.IsVideoCallFromTelemedicine)
                                          {
                                              ViewModel._mvxNavigationService.Navigate<TeleMedicineViewModel>();
                                          }
                                          else
                                          {
                                              ViewModel._mvxNavigationService.Navigate<ScheduleViewModel>();
                                          }
                                      };
                                      VideoCallFUPDialogView.Show();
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
        /// Only closes the dialog, so the call continues.
        /// </summary>
        private void NeverMindAppointmentBtn_Click(object sender, EventArgs e)
        {
            VideoCallEndCallDialogView.Dismiss();
        }

        /// <summary>
        /// Broadcasts the disconnect signal so remote members leave too, posts status 4 with
        /// "Reconnect with Patient", then disconnects and closes.
        /// </summary>
        private void ReconnectAppointmentBtn_Click(object sender, EventArgs e)
        {
            VideoCallEndCallDialogView.Dismiss();
            if (mSession != null)
                mSession.SendSignal("connection", "disconnected");
            UpdateVideoCallStatus(4, "Reconnect with Patient");
            DisconnectSession();
            Finish();
        }

        /// <summary>
        /// Leaves without signalling or posting a status, so the remaining members stay connected
        /// to each other.
        /// </summary>
        private void LeaveAloneAppointmentBtn_Click(object sender, EventArgs e)
        {
            VideoCallEndCallDialogView.Dismiss();
            DisconnectSession();
            Finish();
        }

        /// <summary>
        /// Works like ending the appointment, but without the appointment status update. It sets
        /// the own-signal flag, broadcasts disconnect, posts status 4 with "Reschedule
        /// Appointment", tears down and then shows the non-cancelable reschedule fragment. The
        /// activity is not finished here.
        /// </summary>
        private void RescheduleAppointmentBtn_Click(object sender, EventArgs e)
        {
            VideoCallEndCallDialogView.Dismiss();
            IsRescheduleOrEndAppointment = true;
            if (mSession != null)
                mSession.SendSignal("connection", "disconnected");
            UpdateVideoCallStatus(4, "Reschedule Appointment");
            DisconnectSession();
            RunOnUiThread(() =>
            {
                Android.Support.V4.App.FragmentManager m = SupportFragmentManager;
                _videoCallPatientRescheduleDialog =
                    new VideoCallPatientRescheduleDialog(ViewModel, this);
                _videoCallPatientRescheduleDialog.Cancelable = false;
                _videoCallPatientRescheduleDialog.Show(m, "videoCallPatientInfoDialogFragement");
            });
        }

        /// <summary>
        /// Tears down in this order: unsubscribe and destroy each remote subscriber; remove,
        /// unpublish and destroy the local publisher; disconnect the session; stop the timer. The
        /// guard, plus clearing sessionConnected first, makes repeat calls from OnPause, OnDestroy
        /// and the button handlers return early.
        /// </summary>
        private void DisconnectSession()
        {
            try
            {
                if (mSession == null || !sessionConnected)
                {
                    return;
                }

                sessionConnected = false;
                // mSubscribers is created in the same block that creates mSession, so it exists
                // once the guard above has passed.
                if (mSubscribers.Count > 0)
                {
                    foreach (var subscriberContainer in mSubscribers)
                    {
                        if (subscriberContainer.subscriber != null)
                        {
                            mSession.Unsubscribe(subscriberContainer.subscriber);
                            subscriberContainer.subscriber.Destroy();
                        }
                    }
                }

                if (mPublisher != null)
                {
                    // The view is taken out of its container before the publisher is destroyed.
                    mPublisherViewContainer.RemoveView(mPublisher.View);
                    mSession.Unpublish(mPublisher);
                    mPublisher.Destroy();
                    mPublisher = null;
                }

                mSession.Disconnect();

                if (VideoCallTimer != null)
                {
                    VideoCallTimer.Stop();
                    VideoCallTimer = null;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        // Creating one button Error in Conference
        private void ShowVideoCallConnectionErrorAlert()
        {
            // Shown when GetAppointmentVideoChat fails. It runs on the UI thread because it is
            // called from the background task, it cannot be dismissed by touch or back, and its
            // only button closes the activity.
            try
            {
                RunOnUiThread(() =>
                {
                    var builder = new AlertDialog.Builder(this);
                    var alert = builder.Create();
                    alert.SetTitle("Info");
                    alert.SetCancelable(false);
                    alert.SetCanceledOnTouchOutside(false);
                    alert.SetMessage(ViewModel.VideoChatConnectionErrorMessage);
                    alert.SetIcon(Resource.Drawable.info_icon_android);
                    alert.SetButton("OK", (c, ev) =>
                    {
                        alert.Dismiss();
                        Finish();
                    });
                    alert.Show();
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        //to Publish the message from Different Class.
        public void RegisterPublishMessages()
        {
            // Drops any previous subscription before subscribing, so calling this twice still
            // leaves one handler. The returned token is kept because DeRegisterPublishMessages
            // needs it to unsubscribe.
            if (_internetConnectivityStatusChangedMessageToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<InternetConnectivityStateChangedMessage>(_internetConnectivityStatusChangedMessageToken);

                _internetConnectivityStatusChangedMessageToken = null;
            }

            _internetConnectivityStatusChangedMessageToken =
                                      Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<InternetConnectivityStateChangedMessage>(
                                      OnInternetConnectivityStateChangeMessage);
        }

        /// <summary>
        /// Called from OnDestroy. It unsubscribes with the stored token when there is one.
        /// </summary>
        private void DeRegisterPublishMessages()
        {
            if (_internetConnectivityStatusChangedMessageToken != null)
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<InternetConnectivityStateChangedMessage>(_internetConnectivityStatusChangedMessageToken);

        }

        //to publish the message from Different Class.
        public void OnInternetConnectivityStateChangeMessage(InternetConnectivityStateChangedMessage message)
        {
            // Worked sequence: IsActive starts false, so the first message of any kind only sets
            // it to true. A later message with IsConnected false shows the reconnecting toast and
            // sets it to false. Repeated disconnect messages therefore give one toast until
            // another message re-arms it. Messages reporting a connection while active change
            // nothing.
            try
            {
                if (IsActive)
                {
                    if (message != null)
                    {
                        if (!message.IsConnected)
                        {
                            IsActive = false;
                            // The toast is marshalled to the UI thread because this handler
                            // touches the UI.
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Internet Disconnected, Connecting... ", ToastLength.Long).Show();
                            });
                        }
                    }
                }
                else
                    IsActive = true;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Resumes the session when one exists. Before StartVideoCallSession, or after
        /// OnDisconnected, it only calls the base.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (mSession == null)
            {
                return;
            }

            mSession.OnResume();
        }

        /// <summary>
        /// Pauses the session, and when the activity is finishing it tears the call down here
        /// rather than waiting for OnDestroy.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            if (mSession == null)
            {
                return;
            }

            mSession.OnPause();
            if (IsFinishing)
            {
                DisconnectSession();
            }
        }

        /// <summary>
        /// Final cleanup. DisconnectSession does nothing if teardown already happened; then the
        /// message subscription is removed, the shared telemedicine flag is reset and the link
        /// handlers from OnCreate are detached.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DisconnectSession();
            DeRegisterPublishMessages();
            Common.IsVideoCallFromTelemedicine = false;

            if (VideoChatPatientInfoText != null)
                VideoChatPatientInfoText.Click -= VideoChatPatientInfoText_Click;
            if (VideoCallUploadFileText != null)
                VideoCallUploadFileText.Click -= VideoCallUploadFileText_Click;

        }
        /// <summary>
        /// base.OnBackPressed is never called, so Back never closes the activity directly. For
        /// non-patient users it closes only when nothing is published and no slot is occupied, and
        /// it opens the end-call dialog while publishing. For patient users, or before the slots
        /// exist, Back does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!Constants.IsPatientLogin)
            {
                if (mPublisher == null)
                {
                    if (mSubscribers != null)
                    {
                        if (mSubscribers.Where(s => s.subscriber != null).Count() == 0)
                        {
                            DisconnectSession();
                            Finish();
                            return;
                        }
                    }
                }
                else
                {
                    ShowVideoCallEndDialogView();
                }
            }
        }

        //Method to show the text to patient when doctor don't join the conference
        public void ShowSubscriberAlertText()
        {
            // Shown from OnConnected until a remote stream arrives. The text names the other party
            // according to the login type.
            RunOnUiThread(() =>
            {
                VideoCallDisplayAlert.Visibility = ViewStates.Visible;
                if (Constants.IsPatientLogin)
                    VideoCallDisplayAlert.Text = "The conference will begin when provider arrives";
                else
                    VideoCallDisplayAlert.Text = "The conference will begin when patient arrives";
            });
        }

        //Method to hide alerttext and to show the timer
        public void HideSubscriberAlertText()
        {
            // Runs for every received stream. It enables the end-call button for non-patients and
            // disables it for patients, closes any open end-call dialog, hides the waiting text
            // and starts a fresh one-second timer. The old timer is replaced, but the hrs, min and
            // sec counters keep counting.
            try
            {
                RunOnUiThread(() =>
                {
                    if (Constants.IsPatientLogin)
                    {
                        EndVideoCall.Enabled = false;
                    }
                    else
                    {
                        EndVideoCall.Enabled = true;
                    }

                    if (VideoCallEndCallDialogView != null)
                        VideoCallEndCallDialogView.Dismiss();

                    VideoCallDisplayAlert.Visibility = ViewStates.Gone;
                    StartTimer();
                    if (VideoCallTimer != null)
                    {
                        // Each timer is a new instance, so the handler is attached once per timer.
                        VideoCallTimer.Elapsed += VideoCallTimer_Elapsed;
                        VideoCallTimer.Start();
                    }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Runs on a System.Timers thread, so the label is updated through RunOnUiThread. Example:
        /// at 0 hours, 59 minutes, 59 seconds, a tick makes sec 60, which rolls over to min 60 and
        /// sec 0. That in turn rolls over to hrs 1 and min 0, and the label shows "1:00:00".
        /// </summary>
        private void VideoCallTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                sec++;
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
                RunOnUiThread(() =>
                {
                    VideoChatTimerText.Text = string.Format("{0}:{1:00}:{2:00}", hrs, min, sec);
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows the timer label and replaces any running timer with a new one ticking every 1000
        /// ms. The caller attaches the Elapsed handler and starts it.
        /// </summary>
        private void StartTimer()
        {
            try
            {
                VideoChatTimerText.Visibility = ViewStates.Visible;
                if (VideoCallTimer != null)
                {
                    VideoCallTimer.Stop();
                    VideoCallTimer = null;
                }

                VideoCallTimer = new System.Timers.Timer();
                VideoCallTimer.Interval = 1000;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Returns the lowest-index slot whose subscriber is null, or null when all
        /// MAX_NUM_SUBSCRIBERS slots are occupied.
        /// </summary>
        private SubscriberContainer FindFirstEmptyContainer(Subscriber subscriber)
        {
            try
            {
                foreach (SubscriberContainer subscriberContainer in mSubscribers)
                {
                    if (subscriberContainer.subscriber == null)
                    {
                        return subscriberContainer;
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
            return null;
        }

        /// <summary>
        /// Matches slots by equal StreamId strings, skipping slots with no subscriber or stream.
        /// Returns null when no slot shows this stream.
        /// </summary>
        private SubscriberContainer FindContainerForStream(Com.Opentok.Android.Stream stream)
        {
            try
            {
                foreach (SubscriberContainer subscriberContainer in mSubscribers)
                {
                    if (subscriberContainer != null && subscriberContainer.subscriber != null && subscriberContainer.subscriber.Stream != null && subscriberContainer.subscriber.Stream.StreamId != null
                            && subscriberContainer.subscriber.Stream.StreamId.Equals(stream.StreamId))
                    {
                        return subscriberContainer;
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
            return null;
        }

        /// <summary>
        /// Puts the subscriber's view into the first free slot, sets fill scaling and shows that
        /// slot's audio toggle. It stores the click delegate in the slot so
        /// RemoveSubscriberWithStream can detach the same instance later. When every slot is taken,
        /// only a toast is shown.
        /// </summary>
        private void addSubscriber(Subscriber subscriber)
        {
            try
            {
                SubscriberContainer emptyContainer = FindFirstEmptyContainer(subscriber);
                if (emptyContainer == null)
                {
                    Toast.MakeText(this, "Maximum users limit reached.", ToastLength.Long).Show();
                    return;
                }
                emptyContainer.subscriber = subscriber;
                emptyContainer.container.AddView(subscriber.View);
                subscriber.SetStyle("STYLE_VIDEO_SCALE", "STYLE_VIDEO_FILL");
                emptyContainer.toggleAudio.Visibility = ViewStates.Visible;
                // Each click flips whether this subscriber's audio is received. The delegate
                // captures this subscriber, so it is detached when the slot is freed.
                emptyContainer.toggleAudioClick = (object sender, EventArgs e) =>
                {
                    subscriber.SubscribeToAudio = !subscriber.SubscribeToAudio;
                };
                emptyContainer.toggleAudio.Click += emptyContainer.toggleAudioClick;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Frees the slot holding the dropped stream for reuse. It removes the view, detaches the
        /// stored handler and any click listener, hides the toggle and clears the subscriber. If no
        /// slot holds the stream, the whole call is torn down and the activity closes.
        /// </summary>
        private void RemoveSubscriberWithStream(Com.Opentok.Android.Stream stream)
        {
            try
            {
                SubscriberContainer container = FindContainerForStream(stream);
                if (container == null)
                {
                    DisconnectSession();
                    Finish();
                    return;
                }
                container.container.RemoveView(container.subscriber.View);
                container.toggleAudio.Click -= container.toggleAudioClick;
                container.toggleAudio.SetOnClickListener(null);
                container.toggleAudio.Visibility = ViewStates.Invisible;
                container.subscriber = null;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Publisher failure: logs the message and closes. OnPause then disconnects, because the
        /// activity is finishing.
        /// </summary>
        public void OnError(PublisherKit p0, OpentokError p1)
        {
            Log.Debug(TAG, "onError: Error (" + p1.Message + ") in publisher");
            Finish();
        }

        /// <summary>
        /// Once this device's own stream exists, its connection data can be read. The role-based
        /// status is computed here and posted with "connectionCreated"; a result of 0 is dropped by
        /// UpdateVideoCallStatus.
        /// </summary>
        public void OnStreamCreated(PublisherKit p0, Com.Opentok.Android.Stream p1)
        {
            int? statusid = GetNextStatusID();
            UpdateVideoCallStatus(statusid, "connectionCreated");
            Log.Debug(TAG, "onStreamCreated: Own stream " + p1.StreamId + " created");
        }

        public void OnStreamDestroyed(PublisherKit p0, Com.Opentok.Android.Stream p1)
        {
            Log.Debug(TAG, "onStreamDestroyed: Own stream " + p1.StreamId + " destroyed");
        }

        /// <summary>
        /// Session connected: shows the waiting text and marks the session connected so
        /// DisconnectSession will act. It then creates the local publisher named after the
        /// signed-in user, puts its view into the publisher container and publishes it.
        /// </summary>
        public void OnConnected(Com.Opentok.Android.Session p0)
        {
            try
            {
                ShowSubscriberAlertText();
                sessionConnected = true;
                mPublisher = new Publisher.Builder(this).Name("publisher").Build() as Publisher;
                mPublisher.Name = Dratador.Mobile.Core.Utility.UserAccount.User.DisplayName;
                mPublisher.SetPublisherListener(this);
                mPublisher.SetStyle("STYLE_VIDEO_SCALE", "STYLE_VIDEO_FILL");
                mPublisherViewContainer.AddView(mPublisher.View);
                mSession.Publish(mPublisher);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Clears the session so OnResume, OnPause and the signal paths skip it.
        /// StartVideoCallSession is the only place that creates one.
        /// </summary>
        public void OnDisconnected(Com.Opentok.Android.Session p0)
        {
            sessionConnected = false;
            mSession = null;
        }

        /// <summary>
        /// Any session error closes the activity with no further handling.
        /// </summary>
        public void OnError(Com.Opentok.Android.Session p0, OpentokError p1)
        {
            Finish();
        }

        /// <summary>
        /// A remote stream has left. Its slot is freed, or the call ends if no slot held it.
        /// </summary>
        public void OnStreamDropped(Com.Opentok.Android.Session p0, Com.Opentok.Android.Stream p1)
        {
            RemoveSubscriberWithStream(p1);
        }

        /// <summary>
        /// A remote stream arrived. The waiting text is hidden and the timer started; a subscriber
        /// is built, subscribed and placed into a free slot; and the role-based status is posted
        /// with "connectionCreated".
        /// </summary>
        public void OnStreamReceived(Com.Opentok.Android.Session p0, Com.Opentok.Android.Stream p1)
        {
            try
            {
                HideSubscriberAlertText();
                Subscriber subscriber = (new Subscriber.Builder(this, p1).Build() as Subscriber);
                mSession.Subscribe(subscriber);
                addSubscriber(subscriber);
                int? statusid = GetNextStatusID();
                UpdateVideoCallStatus(statusid, "connectionCreated");
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }


        /// <summary>
        /// Comma-separated display names, rebuilt by both status methods and copied to
        /// ViewModel.VirtualDetailsConnectedMembers.
        /// </summary>
        string _ConnectedMembers;
        //Returns the StatusId Based on the Connected Members
        private int? GetNextStatusID()
        {
            // Collects roles from this device's publisher and every occupied slot, writes the
            // member names to the view model, and maps the role set to a status id. Only a patient
            // gives 38. Any set that includes a provider gives 17. Support without a provider
            // gives 227. No known role leaves 0, which UpdateVideoCallStatus ignores. Example: own
            // role Support plus a remote Patient sets the patient and support flags, giving 227.
            int StatusId = 0;
            try
            {

                bool isPatientConnected = false;
                bool isSupportMemberConnected = false;
                bool isProviderMemberConnected = false;
                _ConnectedMembers = "";
                // This device's own role counts here, unlike in GetOnHoldStatusID.
                if (mPublisher != null && mPublisher.Stream != null && mPublisher.Stream.Connection != null && mPublisher.Stream.Connection.Data != null)
                {
                    MemberRole DataObj = JsonConvert.DeserializeObject<MemberRole>(mPublisher.Stream.Connection.Data);
                    _ConnectedMembers += DataObj.DisplayName + " ,";
                    if (DataObj.RoleName == "Patient")
                    {
                        isPatientConnected = true;
                    }
                    if (DataObj.RoleName == "Support")
                    {
                        isSupportMemberConnected = true;
                    }
                    if (DataObj.RoleName == "Provider")
                    {
                        isProviderMemberConnected = true;
                    }
                }
                foreach (var item in mSubscribers)
                {
                    // Only occupied slots with connection data count, and each one appends its
                    // display name followed by " ,".
                    if (item != null && item.subscriber != null && item.subscriber.Stream.Connection.Data != null)
                    {
                        MemberRole DataObj = JsonConvert.DeserializeObject<MemberRole>(item.subscriber.Stream.Connection.Data);
                        _ConnectedMembers += DataObj.DisplayName + " ,";
                        if (DataObj.RoleName == "Patient")
                        {
                            isPatientConnected = true;
                        }
                        if (DataObj.RoleName == "Support")
                        {
                            isSupportMemberConnected = true;
                        }
                        if (DataObj.RoleName == "Provider")
                        {
                            isProviderMemberConnected = true;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(_ConnectedMembers))
                {
                    // Removes only the final character: names A and B give "A ,B ," and then "A ,B
                    // ".
                    _ConnectedMembers = _ConnectedMembers.Substring(0, _ConnectedMembers.Length - 1);
                }


                ViewModel.VirtualDetailsConnectedMembers = _ConnectedMembers;

                if (isPatientConnected == true && isSupportMemberConnected == false && isProviderMemberConnected == false)
                {
                    StatusId = 38;
                }
                else if ((isPatientConnected == true && isSupportMemberConnected == false && isProviderMemberConnected == true) ||
                            (isPatientConnected == false && isSupportMemberConnected == false && isProviderMemberConnected == true) ||
                            (isPatientConnected == false && isSupportMemberConnected == true && isProviderMemberConnected == true) ||
                            (isPatientConnected == true && isSupportMemberConnected == true && isProviderMemberConnected == true))
                {
                    StatusId = 17;
                }
                else if ((isPatientConnected == true && isSupportMemberConnected == true && isProviderMemberConnected == false) ||
                            (isPatientConnected == false && isSupportMemberConnected == true && isProviderMemberConnected == false))
                {
                    StatusId = 227;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
            return StatusId;
        }
        //Returns the StatusId Based on the Connected Members
        private void GetOnHoldStatusID()
        {
            // Computes the status to post when this user puts the call on hold, using remote
            // members only; this device's own role is read just to clear the matching flag.
            // LoggedInMemberCount counts remote support and provider streams, and the status is
            // posted only when there are fewer than two of them. Disconnect and Finish follow
            // whether or not a post is made.
            int? _statusid = null;
            try
            {
                bool isPatientConnected = false;
                bool isSupportMemberConnected = false;
                bool isProviderMemberConnected = false;
                string role = null;
                _ConnectedMembers = "";
                int LoggedInMemberCount = 0;
                if (mPublisher != null && mPublisher.Stream != null && mPublisher.Stream.Connection != null && mPublisher.Stream.Connection.Data != null)
                {
                    MemberRole DataObj = JsonConvert.DeserializeObject<MemberRole>(mPublisher.Stream.Connection.Data);
                    role = DataObj.RoleName;
                }

                foreach (var item in mSubscribers)
                {
                    if (item != null && item.subscriber != null && item.subscriber.Stream.Connection.Data != null)
                    {
                        MemberRole DataObj = JsonConvert.DeserializeObject<MemberRole>(item.subscriber.Stream.Connection.Data);
                        _ConnectedMembers += DataObj.DisplayName + " ,";
                        if (DataObj.RoleName == "Patient")
                        {
                            isPatientConnected = true;
                        }
                        if (DataObj.RoleName == "Support")
                        {
                            isSupportMemberConnected = true;
                            LoggedInMemberCount = LoggedInMemberCount + 1;
                        }
                        if (DataObj.RoleName == "Provider")
                        {
                            isProviderMemberConnected = true;
                            LoggedInMemberCount = LoggedInMemberCount + 1;
                        }
                    }
                }


                // The flags come only from remote slots, so clearing the own role's flag also
                // hides a remote member with that role. Example: own role Support with a remote
                // Patient and remote Support leaves only the patient flag, giving 161, and the
                // count of 1 allows the post.
                if (role == "Support")
                {
                    isSupportMemberConnected = false;
                }
                if (role == "Provider")
                {
                    isProviderMemberConnected = false;
                }

                if (!string.IsNullOrEmpty(_ConnectedMembers))
                {
                    _ConnectedMembers = _ConnectedMembers.Substring(0, _ConnectedMembers.Length - 1);
                }
                ViewModel.VirtualDetailsConnectedMembers = _ConnectedMembers;

                // Patient with provider gives 17, patient with support gives 227, and a patient
                // alone or no patient gives 161. A patient with both support and provider leaves
                // the id null, and UpdateVideoCallStatus skips a null id because null > 0 is
                // false.
                if (isPatientConnected == true && isSupportMemberConnected == false && isProviderMemberConnected == false)
                {
                    _statusid = 161;
                }
                else if (isPatientConnected == true && isSupportMemberConnected == false && isProviderMemberConnected == true)
                {
                    _statusid = 17;
                }
                else if (isPatientConnected == true && isSupportMemberConnected == true && isProviderMemberConnected == false)
                {
                    _statusid = 227;
                }
                else if (isPatientConnected == false)
                {
                    _statusid = 161;
                }
                // With two or more remote support or provider members still present, no status is
                // posted before leaving.
                if (LoggedInMemberCount < 2)
                {
                    UpdateVideoCallStatus(_statusid, "On Hold");
                }
                DisconnectSession();
                Finish();

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        //Update the statusof the video cal
        private void UpdateVideoCallStatus(int? StatusId, string EventName)
        {
            // Fire-and-forget. Ids that are null or not above zero are skipped. Otherwise a
            // background task waits for the semaphore, writes the id and event name to the view
            // model and posts them. It releases the semaphore in finally so a failed post does not
            // block later ones. Callers that Finish right afterwards do not wait for the post.
            try
            {
                if (StatusId > 0)
                {
                    Task.Run(async () =>
                    {
                        await virtualDetailsLock.WaitAsync();
                        try
                        {
                            ViewModel.VirtualDetailsStatusId = StatusId;
                            ViewModel.VirtualDetailsEventName = EventName;
                            var x = await ViewModel.PostVirtualDetails();
                        }
                        finally
                        {
                            virtualDetailsLock.Release();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Only a signal of type "connection" with data "disconnected" acts here: it calls
        /// Disconnect on the session directly and closes the activity. While
        /// IsRescheduleOrEndAppointment is set, the next signal of any type is ignored and the flag
        /// is cleared.
        /// </summary>
        public void OnSignalReceived(Com.Opentok.Android.Session p0, string p1, string p2, Com.Opentok.Android.Connection p3)
        {
            try
            {
                if (!IsRescheduleOrEndAppointment)
                {
                    if (p1.Equals("connection") && p2.Equals("disconnected") && mSession != null)
                    {
                        mSession.Disconnect();
                        Finish();
                    }
                }
                else
                    IsRescheduleOrEndAppointment = false;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
    }
}
