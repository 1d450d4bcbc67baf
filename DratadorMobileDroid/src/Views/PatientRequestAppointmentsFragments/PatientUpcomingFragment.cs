/*
 * Shows a patient's upcoming appointments as a list inside the main activity and keeps it in step
 * with a shared appointments view model. On resume the fragment weak-subscribes to the view
 * model's upcoming-list property and, on each change, builds a new adapter over that list;
 * pull-to-refresh reloads the list on a background worker. The nested adapter inflates each row,
 * decides from status and type ids whether the Cancel/Reschedule spinner shows, and sends row taps
 * to the summary screen. Cancelling runs through a reason dialog, a static progress dialog, a post
 * to the view model and a reload of the list.
 */
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Util;
using MvvmCross.Droid.Support.V4;
using MvvmCross.ViewModels;
using Xamarin.Auth;
using Android.Support.V4.App;
using Android.Content;
using Android.Content.Res;
using Android.Content.PM;
using Android.Graphics;
using Android.Provider;
using Android.Runtime;
using System.IO;
using Java.Interop;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Android.Text;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    /// <summary>
    /// The MvvmCross presenter uses this to place the fragment in the main view model's content
    /// frame and add it to the back stack.
    /// </summary>
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        addToBackStack: true,
        PopBackStack = MvxPopBackStack.PopTopMost)]
    
   
    [Register("dratador.mobile.droid.views.PatientUpcomingFragment")]
    public class PatientUpcomingFragment : MvxFragment, FragmentLifecycle
    {
        /// <summary>
        /// Subscription token; null means not subscribed, so OnResume subscribes once.
        /// OnDestroyView disposes and nulls it so the next view subscribes again.
        /// </summary>
        IDisposable _patientupcominglist;
        PatientUpcomingListAdapter _patientUpcomingListAdapter;
        ListView PatientUpcomingListView { get; set; }



        PatientAppointmentsViewModel _viewmodel;
        /// <summary>
        /// Static so the nested adapter's cancel flow can reach it through the type name; it is
        /// shared by every instance, created lazily by LoadProgressBar and torn down in
        /// OnDestroyView.
        /// </summary>
        public static AlertDialog UpcomingProgressBar;
        /// <summary>
        /// The view model comes in through the constructor; every list read, reload and
        /// cancellation below goes through this one instance.
        /// </summary>
        public PatientUpcomingFragment(PatientAppointmentsViewModel viewmodel)
        {
            _viewmodel = viewmodel;



        }
        public MainActivity _thisActivity;
        AppCompatImageButton patientpastappointments_filter;
        private SwipeRefreshLayout _swipeupcomingRefresh;
        TextView NoRecordsFoundText;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflating through the binding context attaches any MvvmCross bindings in the layout
            // to this fragment; the null root means no layout parameters are taken from the
            // container.
            return this.BindingInflate(Resource.Layout.PatientUpcomingFragment, null);

        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The host must be MainActivity: any other host makes the cast null and the next line
            // throws.
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Appointments");
            PatientUpcomingListView = view.FindViewById<ListView>(Resource.Id.PatientUpcomingListView);
            _swipeupcomingRefresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeUpcomingRefresh);
            NoRecordsFoundText = view.FindViewById<TextView>(Resource.Id.NoRecordsFoundText);
            if (_swipeupcomingRefresh != null)
            {
                // Removing before adding keeps exactly one handler on the refresh layout even if
                // this method runs again for the same view.
                _swipeupcomingRefresh.Refresh -= RefreshLayout_Refresh;
                _swipeupcomingRefresh.Refresh += RefreshLayout_Refresh;
            }
        }
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            // A new worker per pull. It is started from the refresh event on the UI thread, so its
            // completion handler comes back through that thread's synchronization context and may
            // touch views.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += Work_DoWork;
            backgroundWorker.RunWorkerCompleted += Work_RunWorkerCompleted;
            backgroundWorker.RunWorkerAsync();
        }
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            // Blocking the worker thread until the fetch finishes makes the completion event fire
            // only after the data is loaded; GetResult rethrows the fetch's own exception, which
            // the worker hands over as e.Error.
            Task.Run(async () =>
            {
                await _viewmodel.GetPatientFutureAppointment();
            }).GetAwaiter().GetResult();
        }
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failure is reported to the view model rather than rethrown, and the refresh
            // indicator is stopped in both cases.
            if (e.Error != null)
                _viewmodel.PostException(e.Error);
            _swipeupcomingRefresh.Refreshing = false;
        }
        public void LoadProgressBar()
        {
            
            // Builds the dialog without showing it; callers show and dismiss it themselves.
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetCancelable(false); // This blocks the 'BACK' button
            builder.SetView(Resource.Layout.progress_bar);
            UpcomingProgressBar = builder.Create();
        }

     
        public override void OnResume()
        {
            base.OnResume();
            // The filter button belongs to the activity's layout, so it is looked up there rather
            // than in the fragment view.
            patientpastappointments_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.appointment_filter);
            // Only subscribe once per view; the token is cleared in OnDestroyView.
            if (_patientupcominglist == null)
            {
                _patientupcominglist = _viewmodel.WeakSubscribe(() => _viewmodel.EpisodeUpcomingAppointmentRequestList, (sender, eventArgs) =>
                {
                    BindPatientUpcomingAppointmentList();
                });

            }
            // Binds now as well, because the subscription only reacts to later changes of the
            // property.
            BindPatientUpcomingAppointmentList();
        }
        public void BindPatientUpcomingAppointmentList()
        {
            // A null wrapper or an empty list shows the no-records text; a non-null wrapper is
            // expected to carry a non-null AppointmentList, since Count is read directly.
            if (_viewmodel.EpisodeUpcomingAppointmentRequestList != null && _viewmodel.EpisodeUpcomingAppointmentRequestList.AppointmentList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                List<EpisodeAppointmentRequest> _episodeRequest = _viewmodel.EpisodeUpcomingAppointmentRequestList.AppointmentList;
                // A fresh adapter is built on every bind instead of updating the old one; it gets
                // this fragment so it can reach the progress dialog and call back into this
                // method.
                _patientUpcomingListAdapter = new PatientUpcomingListAdapter(_episodeRequest, _viewmodel, this, this.Context);
                PatientUpcomingListView.Adapter = _patientUpcomingListAdapter;
            }
            else
                NoRecordsFoundText.Visibility = ViewStates.Visible;
        }
        public override void OnDestroyView()
        {
        

            base.OnDestroyView();
            if (_patientupcominglist != null)
            {
                _patientupcominglist.Dispose();
                _patientupcominglist = null;
            }
            // Dismissing the static dialog here keeps it from outliving the window of the view
            // being destroyed.
            if (UpcomingProgressBar != null)
            {
                UpcomingProgressBar.Dismiss();
                UpcomingProgressBar = null;
            }
        }

        #region FragmentLifecyle 

        /// <summary>
        /// Called with the host activity when this page is left: hides the appointment filter,
        /// shows the episode filter and hides the no-records text if the view exists yet.
        /// </summary>
        public void OnPauseFragment(MainActivity activity)
        {
            patientpastappointments_filter = activity.FindViewById<AppCompatImageButton>(Resource.Id.appointment_filter);
            patientpastappointments_filter.Visibility = ViewStates.Gone;
            activity.epiosde_filter.Visibility = ViewStates.Visible;
            if (NoRecordsFoundText != null)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
            }
          
        }

        /// <summary>
        /// Reapplies the same toolbar state when the page returns and recomputes the no-records
        /// text from the view model's current list without rebuilding the adapter; the null checks
        /// cover calls before OnViewCreated has run.
        /// </summary>
        public void OnResumeFragment(MainActivity activity)
        {
            patientpastappointments_filter = activity.FindViewById<AppCompatImageButton>(Resource.Id.appointment_filter);
            patientpastappointments_filter.Visibility = ViewStates.Gone;
            activity.epiosde_filter.Visibility = ViewStates.Visible;
            if (_viewmodel.EpisodeUpcomingAppointmentRequestList != null && _viewmodel.EpisodeUpcomingAppointmentRequestList.AppointmentList.Count > 0)
            {
                if (NoRecordsFoundText != null)
                    NoRecordsFoundText.Visibility = ViewStates.Gone;
            }
            else if (NoRecordsFoundText != null)
                NoRecordsFoundText.Visibility = ViewStates.Visible;
        }

        #endregion

        /// <summary>
        /// Row adapter over the list handed in at construction; the spinner, row tap and
        /// cancel/reschedule flows all act on the appointment at the row's position.
        /// </summary>
        public class PatientUpcomingListAdapter : BaseAdapter
        {
            
        readonly LayoutInflater inflater;


        public PatientUpcomingListAdapter(List<EpisodeAppointmentRequest> episodeAppointmentRequestsList, PatientAppointmentsViewModel viewModel, PatientUpcomingFragment patientUpcomingFragment, Context context)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _episodeAppointmentRequestsList = episodeAppointmentRequestsList;
                _viewModel = viewModel;
                _patientUpcomingFragment = patientUpcomingFragment;
                _context = context;
                // Spinner choices in the order they are added: position 0 is the "Action"
                // placeholder, 1 is Cancel and 2 is Reschedule, which are the positions the select
                // handler checks.
                AppointmentUpcomingActions = new Dictionary<int, string>
                {
                    {0, "Action" },
                    {1, "Cancel" },
                    {2, "Reschedule" },
                };
            }

            List<EpisodeAppointmentRequest> _episodeAppointmentRequestsList = new List<EpisodeAppointmentRequest>();
            PatientAppointmentsViewModel _viewModel;
            PatientUpcomingFragment _patientUpcomingFragment;
            Context _context;
            public override int Count
            {
                get
                {
                    // A null list yields zero rows rather than an exception.
                    if (_episodeAppointmentRequestsList != null)
                        return System.Convert.ToInt32(_episodeAppointmentRequestsList.Count());
                    else
                        return 0;
                }
            }

            /// <summary>
            /// These fields hold the views of the most recently built row and are overwritten by
            /// every GetView call.
            /// </summary>
            public TextView PatientUpcomingAppointment;
            public TextView PatientUpcomingPractice;
            public TextView PatientUpcomingAddress;
            public TextView PatientUpcomingProvider;
            public TextView PatientUpcomingScduleDate;
            public TextView PatientUpcomingScduleTime;
            public TextView PatientUpcomingStatus;
            public Spinner PatientUpcomingSpinner;
            public Dictionary<int, string> AppointmentUpcomingActions;
            RescheduleDateAndTimeDialogFragment rescheduleDateAndTimeDialogFragment;
            public int selectedItemStatusId;
            RelativeLayout AppointmentRelativeLayout;
            ImageView PatientVideoChatButton;
            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // Returns the position itself, not the appointment; code that needs the
                // appointment indexes the list directly.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var _episodeAppointmentRequest = _episodeAppointmentRequestsList[position];
                // Every call inflates a fresh row, so nothing from a recycled view, including
                // handlers, carries over.
                convertView = inflater.Inflate(Resource.Layout.PatientUpcomingListViewItem, null);
                AppointmentRelativeLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.AppointmentRelativeLayout);
                PatientUpcomingAppointment = convertView.FindViewById<TextView>(Resource.Id.txt_AppintmentType);
                PatientUpcomingProvider = convertView.FindViewById<TextView>(Resource.Id.txt_ProviderName);
               
                PatientUpcomingStatus = convertView.FindViewById<TextView>(Resource.Id.txt_UpcomingStatus);
                PatientUpcomingSpinner = convertView.FindViewById<Spinner>(Resource.Id.sp_upcoming);
                PatientVideoChatButton = convertView.FindViewById<ImageView>(Resource.Id.PatientVideoChatButton);
                PatientUpcomingAppointment.Text = string.IsNullOrEmpty(_episodeAppointmentRequest.AppointmentTypeName) ? "-NA-" : _episodeAppointmentRequest.AppointmentTypeName;
                var name = string.IsNullOrEmpty(_episodeAppointmentRequest.ProviderName) ? "-NA-" : _episodeAppointmentRequest.ProviderName;
                // Formats as two-digit month and day with a four-digit year; a null date shows
                // "-NA-".
                string date = _episodeAppointmentRequest.ApoointmentDate != null ? _episodeAppointmentRequest.ApoointmentDate?.ToString("MM/dd/yyyy") : "-NA-";
                // With no provider and no date this reads "-NA-  - -NA-".
                PatientUpcomingProvider.Text = name + "  - " + date;
                PatientUpcomingStatus.Text = string.IsNullOrEmpty(_episodeAppointmentRequest.StatusesName) ? "-NA-" : _episodeAppointmentRequest.StatusesName;
                
                
                // The action spinner shows only when the status id is none of these ten values;
                // each shown spinner gets its own adapter over the three choices.
                if (_episodeAppointmentRequest.StatusId != 214
                    && _episodeAppointmentRequest.StatusId != 215
                    && _episodeAppointmentRequest.StatusId != 5
                    && _episodeAppointmentRequest.StatusId != 18
                    && _episodeAppointmentRequest.StatusId != 39
                    && _episodeAppointmentRequest.StatusId != 9
                    && _episodeAppointmentRequest.StatusId != 28
                    && _episodeAppointmentRequest.StatusId != 54
                    && _episodeAppointmentRequest.StatusId != 55
                    && _episodeAppointmentRequest.StatusId != 111

                    )
                {
                    PatientUpcomingSpinner.Visibility = ViewStates.Visible;
                    ArrayAdapter<string> arrayAdapter = new ArrayAdapter<string>(_context, Android.Resource.Layout.SimpleSpinnerDropDownItem, AppointmentUpcomingActions.Values.ToArray());
                    arrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    PatientUpcomingSpinner.Adapter = arrayAdapter;
                }
                else
                {
                    if (_episodeAppointmentRequestsList.Where(p => p.Id.Equals(_episodeAppointmentRequest.Id)).ToList() != null)
                        PatientUpcomingSpinner.Visibility = ViewStates.Gone;
                }
                // These appointment types hide the spinner whatever the status, since this check
                // runs after the status check and overrides it.
                if (_episodeAppointmentRequest.AppointmentTypeId == 47
                    || _episodeAppointmentRequest.AppointmentTypeId == 57
                    || _episodeAppointmentRequest.AppointmentTypeId == 58
                    || _episodeAppointmentRequest.AppointmentTypeId == 59
                    || _episodeAppointmentRequest.AppointmentTypeId == 60)
                {
                    PatientUpcomingSpinner.Visibility = ViewStates.Gone;
                }
                
                // The video icon only follows IsVideoCallEnabled; no click handler is attached to
                // it here.
                if (_episodeAppointmentRequest.IsVideoCallEnabled)
                {
                    PatientVideoChatButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    PatientVideoChatButton.Visibility = ViewStates.Gone;
                }
                
                PatientUpcomingSpinner.ItemSelected -= (spinnerSender, ItemSelectedEvg) =>
                {
                    PatientUpcoming_Spinner_Select(spinnerSender, ItemSelectedEvg,_episodeAppointmentRequestsList[position]);
                };
                // The handler reads the appointment at event time through the captured position.
                // Android reports the initial selection of position 0 when the spinner is laid
                // out; that is the "Action" placeholder, which matches neither branch of the
                // handler, so nothing happens.
                PatientUpcomingSpinner.ItemSelected += (spinnerSender, ItemSelectedEvg) =>
                {
                    PatientUpcoming_Spinner_Select(spinnerSender, ItemSelectedEvg, _episodeAppointmentRequestsList[position]);
                };
                
                AppointmentRelativeLayout.Click -= (sender, eArgs) =>
                {
                    ListItemClicked(sender, eArgs, _episodeAppointmentRequest,position);
                };
                // Tapping the row opens that appointment's summary through the view model.
                AppointmentRelativeLayout.Click += (sender, eArgs) =>
                {
                    ListItemClicked(sender, eArgs, _episodeAppointmentRequest, position);
                };

                return convertView;
            }
            void ListItemClicked(object sender, EventArgs eArgs, EpisodeAppointmentRequest episodeAppointmentRequest,int position)
            {
                // Navigation runs on the thread pool without being awaited, so the click handler
                // returns at once.
                Task.Run(async () =>
                {
                    await _viewModel.NavigateToPatientAppointmentSummaryViewModel(episodeAppointmentRequest, null);
                });

            }
            private void PatientUpcoming_Spinner_Select(object spinnerSender, AdapterView.ItemSelectedEventArgs e,
                    EpisodeAppointmentRequest _episodeAppointmentRequest)
            {


                 try
                 {
                     // The id is captured before any dialog opens, so the later button callbacks
                     // and the background task all use this appointment's id.
                     long? appointmentRequstId = _episodeAppointmentRequest.Id;
                     if (e.Position == 1)
                     {

                         // Status id posted together with the reason when the patient confirms
                         // cancellation.
                         int cancelstatusId = 214;
                         AlertDialog.Builder builder = new AlertDialog.Builder(_context);
                         var view = inflater.Inflate(Resource.Layout.ReasonForCancellationDialog, null);
                         EditText CancellationText = view.FindViewById<EditText>(Resource.Id.Cancellationtxt);
                         var alertDialog = builder.Create();
                         alertDialog.SetTitle("Please provide cancellation reason");
                         // Back and outside touches cannot dismiss the dialog; only the OK and
                         // CANCEL buttons close it.
                         alertDialog.SetCancelable(false);
                         alertDialog.SetCanceledOnTouchOutside(false);
                         alertDialog.SetView(view);
                         alertDialog.SetButton("OK", (c, ev) =>
                         {
                             // The reason is trimmed first, so "   " counts as empty and produces
                             // the toast instead of a post.
                             if (!string.IsNullOrEmpty(CancellationText.Text.Trim()))
                             {
                             
                                 // The static dialog is null on first use and after OnDestroyView,
                                 // so it is created on demand here.
                                 if (PatientUpcomingFragment.UpcomingProgressBar == null)
                                 {
                                     _patientUpcomingFragment.LoadProgressBar();
                                 }
                                 _patientUpcomingFragment._thisActivity.RunOnUiThread(() =>
                                 {
                                     PatientUpcomingFragment.UpcomingProgressBar.Show();
                                 });
                                 // The text is read on the UI thread before the background task
                                 // starts, so the worker never touches the EditText.
                                 string cancellationReason = CancellationText.Text.Trim();
                                 Task.Run(async () =>
                                 {
                                     try
                                     {
                                         // The cancellation is posted first and the upcoming list
                                         // reloaded afterwards, so the reload runs after the post
                                         // has completed.
                                         await _viewModel.PostFutureAppointmentCancellationStatus(cancellationReason, appointmentRequstId, cancelstatusId);
                                         await _viewModel.GetPatientFutureAppointment();
                                     }
                                     finally
                                     {
                                         // Running in finally dismisses the progress dialog
                                         // whether the post or reload succeeded or threw; the null
                                         // and IsShowing checks cover a view destroyed meanwhile.
                                         _patientUpcomingFragment._thisActivity.RunOnUiThread(() =>
                                         {
                                             if(PatientUpcomingFragment.UpcomingProgressBar != null &&
                                                   PatientUpcomingFragment.UpcomingProgressBar.IsShowing){
                                                 PatientUpcomingFragment.UpcomingProgressBar.Dismiss();
                                             }
                                         });
                                     }
                                 });
                              
                             }
                             else
                             {
                                 Toast toast = Toast.MakeText(_context, "Please enter cancellation reason", ToastLength.Long);
                                 toast.SetGravity(GravityFlags.CenterHorizontal, 0, 0);
                                 toast.Show();
                                 // The dialog has closed on OK, so rebinding rebuilds the rows
                                 // with their spinners back on "Action", letting the patient pick
                                 // Cancel again.
                                 _patientUpcomingFragment.BindPatientUpcomingAppointmentList();
                             }
                         });
                         alertDialog.SetButton2("CANCEL", (c, ev) =>
                         {
                             // Rebinding resets the spinner to "Action"; without it the spinner
                             // would stay on Cancel and picking Cancel again would raise no new
                             // selection event.
                             _patientUpcomingFragment.BindPatientUpcomingAppointmentList();
                         });

                         alertDialog.Show();
                     }
                     if (e.Position == 2)
                     {
                         // The reschedule dialog is shown through the fragment's manager and gets
                         // this adapter, the view model, the fragment and the appointment id.
                         Android.Support.V4.App.FragmentTransaction filter = _patientUpcomingFragment.FragmentManager.BeginTransaction();
                         rescheduleDateAndTimeDialogFragment = new RescheduleDateAndTimeDialogFragment(this, _viewModel, _patientUpcomingFragment, appointmentRequstId);
                         rescheduleDateAndTimeDialogFragment.Show(filter, "Filter");
                     }
                 }
                 catch (Exception ex)
                 {
                     // Only exceptions raised while building and showing the dialogs land here;
                     // the OK handler and its background task run later, outside this try.
                     _viewModel.PostException(ex);
                 }
              
         
        }
        }

    }
}
