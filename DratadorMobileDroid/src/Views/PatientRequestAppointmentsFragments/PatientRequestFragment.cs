/*
 * Shows a patient's pending appointment requests as a list inside the main activity, and lets the
 * patient mark a request complete, cancel it with a reason, or open a reschedule dialog. On first
 * resume the fragment subscribes weakly to the view model's GeneralAppointmentRequestsForPatient
 * property. It rebuilds the list adapter on every change and on every resume, switching between
 * the list and a no-records text. The nested adapter builds each row, formats the requested time
 * slots and attaches an action spinner. Each spinner choice posts a status through the view model
 * and then asks it to reload the requests, while a shared static progress dialog is shown.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.IoC;
using System.Threading.Tasks;
using MvvmCross.WeakSubscription;
using System;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Extensions;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.App;
using Android.App;
using Android.Content;
using Android.Runtime;
using Dratador.Mobile.Droid.Activities;
using Android.Support.V7.Widget;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.patientsrequestfragmentcontainer, true)]
    [Register("dratador.mobile.droid.views.PatientRequestFragment")]
    public class PatientRequestFragment : MvxFragment, FragmentLifecycle
    {
        /// <summary>
        /// Token for the weak property subscription; MvvmCross drops a weak subscription once its
        /// token is collected, so this field keeps it alive for the fragment's lifetime.
        /// </summary>
        IDisposable _patientrequestlist;
        PatientRequestListAdapter _patientRequestListAdapter = null;
        ListView PatientRequestListView;
        PatientAppointmentsViewModel _viewmodel;
        /// <summary>
        /// Static so the nested adapter can reach it by simple name; every LoadProgressBar call
        /// replaces it with a newly built dialog.
        /// </summary>
        public static AlertDialog RequestProgressBar = null;
        /// <summary>
        /// Set in OnViewCreated and used by the adapter to marshal work onto the UI thread; the
        /// cast yields null if the host is not a MainActivity, and the title call would then throw.
        /// </summary>
        public MainActivity _thisActivity;
        AppCompatImageButton patientpastappointments_filter = null;
        TextView NoRecordsFoundText;

        /// <summary>
        /// All list data and every request action read from or post through this view model
        /// instance.
        /// </summary>
        public PatientRequestFragment(PatientAppointmentsViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Passing null as the parent means the inflated view is not attached here; the
            // fragment framework adds the returned view to the container.
            return this.BindingInflate(Resource.Layout.episodeprogressrequestview_layout, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Must run before OnResume, which looks up the filter button through this activity
            // reference.
            _thisActivity = this.Activity as MainActivity;
            _thisActivity.SetCustomTitle("Appointments");
            PatientRequestListView = view.FindViewById<ListView>(Resource.Id.patientrequestappointment_list);
            NoRecordsFoundText = view.FindViewById<TextView>(Resource.Id.patientrequestnorecordsfound);
            // Builds the progress dialog but does not show it; the spinner handlers show and
            // dismiss it later.
            LoadProgressBar();
        }
        public void LoadProgressBar()
        {
            // SetCancelable(false) stops the back key from closing the dialog while a request is
            // being posted.
            var builder = new AlertDialog.Builder(this.Activity);
            builder.SetCancelable(false);
            builder.SetView(Resource.Layout.progress);
            RequestProgressBar = builder.Create();
        }
        public override void OnResume()
        {
            base.OnResume();
            // The filter button lives in the activity's layout, not in this fragment's view, so it
            // is looked up on the activity.
            patientpastappointments_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.patientepisode_filter);
            // The subscription is made only on the first resume; later resumes reuse the same
            // token.
            if (_patientrequestlist == null)
            {
                _patientrequestlist = _viewmodel.WeakSubscribe(() => _viewmodel.GeneralAppointmentRequestsForPatient, (sender, eventArgs) =>
               {
                   BindPatientRequestAppointmentList();
               });
            }
            // Binds immediately as well, because the property may already hold data and the
            // subscription fires only on later changes.
            BindPatientRequestAppointmentList();
        }
        public void BindPatientRequestAppointmentList()
        {
            // The list is shown only when the container object exists and holds at least one
            // pending request; otherwise the list is hidden and the no-records text shown.
            if (_viewmodel.GeneralAppointmentRequestsForPatient != null && _viewmodel.GeneralAppointmentRequestsForPatient.AppointmentPendingRequest.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                PatientRequestListView.Visibility = ViewStates.Visible;
                var _episodeappointmentrequestlist = _viewmodel.GeneralAppointmentRequestsForPatient.AppointmentPendingRequest;
                // A new adapter is created on every bind instead of refreshing the old one, so
                // every row and spinner is rebuilt and each spinner starts again at "Action".
                _patientRequestListAdapter = new PatientRequestListAdapter(_episodeappointmentrequestlist, _viewmodel, this.Context, this);
                PatientRequestListView.Adapter = _patientRequestListAdapter;
            }
            else
            {
                PatientRequestListView.Visibility = ViewStates.Gone;
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }
        /// <summary>
        /// Tab-switch callback: hides this fragment's filter button, shows the activity's episode
        /// filter, and hides the no-records text if the view exists yet.
        /// </summary>
        public void OnPauseFragment(MainActivity activity)
        {
            patientpastappointments_filter = activity.FindViewById<AppCompatImageButton>(Resource.Id.patientepisode_filter);
            patientpastappointments_filter.Visibility = ViewStates.Gone;
            activity.epiosde_filter.Visibility = ViewStates.Visible;
            if (NoRecordsFoundText != null)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Performs the same filter swap, then re-applies only the no-records text rule used by
        /// BindPatientRequestAppointmentList; list visibility is left as it was.
        /// </summary>
        public void OnResumeFragment(MainActivity activity)
        {
            patientpastappointments_filter = activity.FindViewById<AppCompatImageButton>(Resource.Id.patientepisode_filter);
            patientpastappointments_filter.Visibility = ViewStates.Gone;
            activity.epiosde_filter.Visibility = ViewStates.Visible;
            if (_viewmodel.GeneralAppointmentRequestsForPatient != null && _viewmodel.GeneralAppointmentRequestsForPatient.AppointmentPendingRequest.Count > 0)
            {
                if (NoRecordsFoundText != null)
                {
                    NoRecordsFoundText.Visibility = ViewStates.Gone;
                }
            }
            else if (NoRecordsFoundText != null)
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Adapter over the pending requests; each row shows provider, location, status and time
        /// slots, plus a spinner of actions handled in PatientRequest_Spinner_Select.
        /// </summary>
        public class PatientRequestListAdapter : BaseAdapter
        {
            List<AppointmentPendingRequest> _episodeAppointmentRequestsList;
            PatientAppointmentsViewModel _viewModel;
            PatientRequestFragment _patientRequestFragment;
            Context _context;
            readonly LayoutInflater inflater;
            /// <summary>
            /// These fields hold the views of the most recently built row; every GetView call
            /// reassigns them.
            /// </summary>
            public TextView ProviderName, PatientName, PatientEmail, PatientReasonForAppointment, PatientRequestedLocation,
                PatientRequestedSlots, PatientBodyParts, PatientRequestAppointmentStatus;
            public Spinner PatientRequestSpinner;
            /// <summary>
            /// Keys match spinner positions; position 0, "Action", is a placeholder that triggers
            /// nothing, and positions 1 to 3 select complete, cancel and reschedule.
            /// </summary>
            public Dictionary<int, string> AppointmentRequestActions;
            private RescheduleDateAndTimeRequestDialogFragment _rescheduleDateAndTimeRequestDialogFragment;
            RelativeLayout AppointmentRelativeLayout;
            public PatientRequestListAdapter(List<AppointmentPendingRequest> episodeAppointmentRequestsList, PatientAppointmentsViewModel viewModel, Context context, PatientRequestFragment patientRequestFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _episodeAppointmentRequestsList = episodeAppointmentRequestsList;
                _patientRequestFragment = patientRequestFragment;
                _viewModel = viewModel;
                _context = context;
                AppointmentRequestActions = new Dictionary<int, string>();
                AppointmentRequestActions.Add(0, "Action");
                AppointmentRequestActions.Add(1, "Mark as Complete");
                AppointmentRequestActions.Add(2, "Cancel");
                AppointmentRequestActions.Add(3, "Reschedule");
            }
            /// <summary>
            /// A null list reports zero rows, so the ListView asks for no views.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (_episodeAppointmentRequestsList != null)
                    {
                        return Convert.ToInt32(_episodeAppointmentRequestsList.Count());
                    }
                    return 0;
                }
            }
            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Returns the position itself, boxed as a Java object, not the request; code that
            /// needs the request indexes the list directly.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var _episodeAppointmentRequest = _episodeAppointmentRequestsList[position];
                // The recycled convertView is ignored and a new row is inflated on each call, so
                // the handlers attached below belong only to this new row.
                convertView = inflater.Inflate(Resource.Layout.patientrequestappointmentlist, null);

                AppointmentRelativeLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.patientrequestappointment);
                ProviderName = convertView.FindViewById<TextView>(Resource.Id.patientrequestprovidername);
                PatientRequestedLocation = convertView.FindViewById<TextView>(Resource.Id.patientrequestlocation);
                PatientRequestedSlots = convertView.FindViewById<TextView>(Resource.Id.patientrequestslots);
                PatientRequestAppointmentStatus = convertView.FindViewById<TextView>(Resource.Id.patientqrequeststatus);
                PatientRequestSpinner = convertView.FindViewById<Spinner>(Resource.Id.patientrequest_spinner);
                ProviderName.Text = (string.IsNullOrEmpty(_episodeAppointmentRequest.ProviderName)) ? "-NA-" : _episodeAppointmentRequest.ProviderName;
                PatientRequestAppointmentStatus.Text = (string.IsNullOrEmpty(_episodeAppointmentRequest.AppointmentStatusesName)) ? "-NA-" : _episodeAppointmentRequest.AppointmentStatusesName;
                // Video appointments show the enum member name in place of a location; any other
                // type shows LocationName or "-NA-".
                if (_episodeAppointmentRequest.GeneralAppointmentType == (int)Dratador.Mobile.Core.Utility.Enumeration.GeneralAppointmentTypes.Video)
                {
                    PatientRequestedLocation.Text = System.Enum.GetName(typeof(Dratador.Mobile.Core.Utility.Enumeration.GeneralAppointmentTypes), _episodeAppointmentRequest.GeneralAppointmentType);
                }
                else
                {
                    PatientRequestedLocation.Text = (string.IsNullOrEmpty(_episodeAppointmentRequest.LocationName)) ? "-NA-" : _episodeAppointmentRequest.LocationName;
                }
                DateTime? fromdatetimevalue = null;
                DateTime? todatetimevalue = null;
                string datetimestring = null;
                // TimeSlots holds slots separated by '~', each written as "from,to"; for example
                // "A,B~C,D" becomes two lines, each showing the start's date and time followed by
                // " to " and the end time.
                if (!string.IsNullOrEmpty(_episodeAppointmentRequest.TimeSlots))
                {
                    var timeslots = _episodeAppointmentRequest.TimeSlots.Split('~');
                    foreach (string time in timeslots)
                    {
                        var timearr = time.Split(',');
                        fromdatetimevalue = null;
                        todatetimevalue = null;
                        // A slot missing either end is left out; DateTime.Parse uses the current
                        // culture and throws on text it cannot parse.
                        if (!string.IsNullOrEmpty(timearr[0]))
                        {
                            fromdatetimevalue = DateTime.Parse(timearr[0]);
                        }
                        if (timearr.Length > 1 && !string.IsNullOrEmpty(timearr[1]))
                        {
                            todatetimevalue = DateTime.Parse(timearr[1]);
                        }
                        if (fromdatetimevalue != null && todatetimevalue != null)
                        {
                            // Only the start's date is printed, so a slot that ends on a later day
                            // shows just the end time; every line ends with a newline.
                            datetimestring += fromdatetimevalue.Value.ToString("MM/dd/yyyy") + " " + fromdatetimevalue.Value.ToString("h:mm tt") + " to " + todatetimevalue.Value.ToString("h:mm tt") + "\n";
                        }
                    }
                    // Removes the final newline before display; if no slot had both ends, "-NA-"
                    // is shown instead.
                    _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                   {
                       if (!string.IsNullOrEmpty(datetimestring))
                       {
                           datetimestring = datetimestring.Substring(0, (datetimestring.Length - 1));
                           PatientRequestedSlots.Text = datetimestring;
                       }
                       else {
                           PatientRequestedSlots.Text = "-NA-";
                       }  
                   });
                }
                else
                {
                    PatientRequestedSlots.Text = "-NA-";
                }
                // The spinner lists the dictionary's values, so its positions correspond to the
                // dictionary keys checked in the selection handler.
                var dataAdapter = new ArrayAdapter<string>(_context, Android.Resource.Layout.SimpleSpinnerItem, AppointmentRequestActions.Values.ToArray());
                dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                PatientRequestSpinner.Adapter = dataAdapter;
                PatientRequestSpinner.ItemSelected -= (spinnerSender, ItemSelectedEvg) => PatientRequest_Spinner_Select(spinnerSender, ItemSelectedEvg, _episodeAppointmentRequestsList[position]);
                // The handler captures position and reads the request from the list when a
                // selection happens. Android also raises ItemSelected for the initial position 0,
                // which matches no branch and does nothing.
                PatientRequestSpinner.ItemSelected += (spinnerSender, ItemSelectedEvg) => PatientRequest_Spinner_Select(spinnerSender, ItemSelectedEvg, _episodeAppointmentRequestsList[position]);
                AppointmentRelativeLayout.Click -= (sender, eArgs) => ListItemClicked(sender, eArgs, _episodeAppointmentRequest, position);
                // Tapping anywhere on the row opens the appointment summary for the request
                // captured here.
                AppointmentRelativeLayout.Click += (sender, eArgs) => ListItemClicked(sender, eArgs, _episodeAppointmentRequest, position);
                return convertView;
            }
            private void ListItemClicked(object sender, EventArgs eArgs, AppointmentPendingRequest appointmentPendingRequest, int position)
            {
                // Navigation runs and is awaited on a thread-pool task; the click handler returns
                // at once without waiting for it.
                Task.Run(async () =>
                {
                    await _viewModel.NavigateToPatientAppointmentSummaryViewModel(null, appointmentPendingRequest);
                });
            }
            private void PatientRequest_Spinner_Select(object spinnerSender, AdapterView.ItemSelectedEventArgs e, AppointmentPendingRequest _episodeAppointmentRequest)
            {
                // The request Id is converted to a nullable long, the form taken by
                // PostGeneralAppointment and the reschedule dialog.
                long? appointmentRequstId = (long?)_episodeAppointmentRequest.Id ?? null;
                // Recreates the shared dialog if it has not been built yet.
                if (RequestProgressBar == null)
                {
                    _patientRequestFragment.LoadProgressBar();
                }
                // Position 1, "Mark as Complete": shows the progress dialog, posts the Complete
                // status with no reason, then reloads the requests.
                if (e.Position == 1)
                {
                    _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                    {
                        _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                        {
                            RequestProgressBar.Show();
                        });
                        int confirmstatusId = (int)Dratador.Mobile.Core.Utility.Enumeration.GeneralAppointmentStatuses.Complete;
                        Task.Run(async () =>
                        {
                            // Reloading after the post refreshes the view model's request data,
                            // which is where this list gets its rows.
                            await _viewModel.PostGeneralAppointment(null, appointmentRequstId, confirmstatusId);
                            await _viewModel.GetPatientRequestAppointment();
                        });
                        _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                       {
                           if (RequestProgressBar != null && RequestProgressBar.IsShowing)
                           {
                               RequestProgressBar.Dismiss();
                           }
                       });
                    });
                }
                else if (e.Position == 2)
                {
                    // Position 2, "Cancel": asks for a reason in a dialog before posting the
                    // Cancel status.
                    int cancelstatusId = (int)Dratador.Mobile.Core.Utility.Enumeration.GeneralAppointmentStatuses.Cancel;
                    AlertDialog.Builder builder = new AlertDialog.Builder(_context);
                    View PatientRequestAppointmentCancel = inflater.Inflate(Resource.Layout.patientappointmentsummarycandelandreschedule_layout, null);
                    EditText CancellationText = PatientRequestAppointmentCancel.FindViewById<EditText>(Resource.Id.cancelledquestion);
                    // The dialog is created from an empty builder, and its title, view and buttons
                    // are then set on the dialog itself.
                    AlertDialog dialog = builder.Create();

                    dialog.SetTitle("Please provide cancellation reason");
                    // Back key and outside touches cannot close the dialog, so the user must
                    // choose OK or CANCEL.
                    dialog.SetCancelable(false);
                    dialog.SetCanceledOnTouchOutside(false);
                    dialog.SetView(PatientRequestAppointmentCancel);
                    dialog.SetButton("OK", (c, ev) => {
                        _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                      {
                          // Whitespace-only input counts as empty; only a non-blank reason is
                          // posted, trimmed, with the Cancel status.
                          if (!string.IsNullOrEmpty(CancellationText.Text.Trim()))
                          {
                              _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                            {
                                RequestProgressBar.Show();
                            });
                              Task.Run(async () =>
                            {
                                await _viewModel.PostGeneralAppointment(CancellationText.Text.Trim(), appointmentRequstId, cancelstatusId);
                                await _viewModel.GetPatientRequestAppointment();
                            });
                              _patientRequestFragment._thisActivity.RunOnUiThread(() =>
                            {
                                if (RequestProgressBar != null && RequestProgressBar.IsShowing)
                                {
                                    RequestProgressBar.Dismiss();
                                }
                            });
                          }
                          else
                          {
                              // Rebinding rebuilds the rows, which resets this row's spinner to
                              // "Action" before the toast asks for a reason.
                              _patientRequestFragment.BindPatientRequestAppointmentList();
                              Toast CancellationTextToast = Toast.MakeText(_context, "Please enter cancellation reason", ToastLength.Long);
                              CancellationTextToast.SetGravity(GravityFlags.CenterHorizontal, 0, 0);
                              CancellationTextToast.Show();
                          }
                      });
                    });
                    dialog.SetButton2("CANCEL", (c, ev) => {
                        // Dismissing also rebinds so the spinner no longer shows "Cancel".
                        _patientRequestFragment.BindPatientRequestAppointmentList();
                    });
                    dialog.Show();
                }
                // Position 3, "Reschedule": opens a dialog fragment with this adapter, the view
                // model, the host fragment and the request Id.
                if (e.Position == 3)
                {
                    var transaction = _patientRequestFragment.FragmentManager.BeginTransaction();
                    // The dialog is shown through the host fragment's FragmentManager under the
                    // tag "Filter".
                    _rescheduleDateAndTimeRequestDialogFragment = new RescheduleDateAndTimeRequestDialogFragment(this, _viewModel, _patientRequestFragment, appointmentRequstId);
                    _rescheduleDateAndTimeRequestDialogFragment.Show(transaction, "Filter");
                }

            }
        }
    }
}
