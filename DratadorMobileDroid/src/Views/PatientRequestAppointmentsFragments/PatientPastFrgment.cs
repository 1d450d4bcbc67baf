/*
 * Shows a patient's past appointments as a list inside MainActivity, reading the list from a
 * PatientAppointmentsViewModel that the creator passes in. When the view is created it clears the
 * filter extras stored on the activity's shared intent. If the user came back from the appointment
 * summary, it also resets the view model's filters and reloads the list in the background. Each
 * time the fragment resumes it weakly subscribes to the view model's PastAppointmentLists property
 * and builds a new adapter whenever that property changes. The activity calls OnResumeFragment and
 * OnPauseFragment to show or hide the toolbar filter buttons, and tapping a row asks the view
 * model to open that appointment's summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.BindingContext;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Model;
using Toolbar = Android.Widget.Toolbar;
using ImageButton = Android.Widget.ImageButton;
using static Android.Widget.AdapterView;
using Android.Graphics;

using Android.Views.Animations;


namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientPastFrgment")]
    public class PatientPastFrgment : MvxFragment, FragmentLifecycle
	{
        /// <summary>
        /// Token for the weak subscription to PastAppointmentLists. It is disposed before each new
        /// subscription in OnResume and again in OnDestroyView, so at most one handler stays live.
        /// </summary>
        System.IDisposable _patientpastlist;
        private PatientPastListAdapter _patientPastListAdapter;
        private ListView PatientPastListView;
        PatientAppointmentsViewModel _viewmodel;
        public MainActivity _thisActivity;
        private Android.Support.V7.Widget.AppCompatImageButton patientpastappointments_filter;
        public ImageButton tlbrHasFilter;
        private TextView NoRecordsFoundText;
        /// <summary>
        /// The view model comes in through the constructor rather than through MvvmCross, and every
        /// later read and reset in this class goes to this one instance.
        /// </summary>
        public PatientPastFrgment(PatientAppointmentsViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated with a null parent, so it is not attached here; the returned
            // view is what gets added to content_frame.
            return this.BindingInflate(Resource.Layout.Patient_Episode_List, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The host must be a MainActivity, because the title, the toolbar filter buttons and
            // OnDestroyView all go through this reference.
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Appointments");
            // The filter button belongs to the activity's toolbar, not to this fragment's layout,
            // so it is looked up on the activity.
            patientpastappointments_filter = _thisActivity.FindViewById<Android.Support.V7.Widget.AppCompatImageButton>(Resource.Id.patientpastappointments_filter);
            PatientPastListView = view.FindViewById<ListView>(Resource.Id.request_list);
            NoRecordsFoundText = view.FindViewById<TextView>(Resource.Id.empty_list_view);
            // Each filter key is removed from the activity's shared intent, so filter choices
            // stored there earlier do not stay on it once this view is created.
            if (MainActivity.dataPage.HasExtra("Date"))
            {
                MainActivity.dataPage.RemoveExtra("Date");
            }
            if (MainActivity.dataPage.HasExtra("Providers"))
            {
                MainActivity.dataPage.RemoveExtra("Providers");
            }
            if (MainActivity.dataPage.HasExtra("Appointment Types"))
            {
                MainActivity.dataPage.RemoveExtra("Appointment Types");
            }
            if (MainActivity.dataPage.HasExtra("Clear Filters"))
            {
                MainActivity.dataPage.RemoveExtra("Clear Filters");
            }
            
            // On return from the summary screen, all four filters go back to empty and the list is
            // reloaded. The flag is cleared only after the load finishes, so it stays set while
            // the load runs.
            if (Common.IsBackPressedFromPatientAppointmentSummary)
            {
                _viewmodel.HasFilter = false;
                _viewmodel.FromDate = null;
                _viewmodel.ToDate = null;
                _viewmodel.ProviderIds = string.Empty;
                _viewmodel.AppointmentTypeIds = string.Empty;
                // The load runs on a thread-pool thread. Its result reaches the screen through the
                // PastAppointmentLists subscription made in OnResume, not through this code.
                Task.Run(async () =>
                {
                    await _viewmodel.LoadPastAppointmentsData();
                    Common.IsBackPressedFromPatientAppointmentSummary = false;
                });
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // The toolbar button is looked up again on every resume, because the activity owns it
            // and may have replaced it.
            patientpastappointments_filter = _thisActivity.FindViewById<Android.Support.V7.Widget.AppCompatImageButton>(Resource.Id.patientpastappointments_filter);
            _patientpastlist?.Dispose();
            // OnPastAppointmentListsChanged runs when the view model raises PropertyChanged for
            // PastAppointmentLists. A weak subscription does not keep this fragment alive.
            _patientpastlist = _viewmodel.WeakSubscribe(() => _viewmodel.PastAppointmentLists, OnPastAppointmentListsChanged);
            // The list is bound straight away, so data loaded before the subscription is shown
            // even if no change event follows.
            BindPatientPastAppointmentList();
        }
        void OnPastAppointmentListsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindPatientPastAppointmentList();
        }

        private void BindPatientPastAppointmentList()
        {
            // Both branches set a new adapter over the same list; only the empty-text visibility
            // differs. A null or empty list shows the empty text, and the adapter's Count then
            // returns 0.
            if (_viewmodel.PastAppointmentLists != null && _viewmodel.PastAppointmentLists.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                _patientPastListAdapter = new PatientPastListAdapter(_viewmodel.PastAppointmentLists, _viewmodel, Context);
                PatientPastListView.Adapter = _patientPastListAdapter;
            }
            else
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
                _patientPastListAdapter = new PatientPastListAdapter(_viewmodel.PastAppointmentLists, _viewmodel, Context);
                PatientPastListView.Adapter = _patientPastListAdapter;
            }
        }

        /// <summary>
        /// The activity calls this when this page becomes visible. It shows both filter buttons and
        /// matches the empty text to the list. The null checks cover calls that come before
        /// OnViewCreated has found the empty-text view.
        /// </summary>
        public void OnResumeFragment(MainActivity activity)
        {
            patientpastappointments_filter = activity.FindViewById<Android.Support.V7.Widget.AppCompatImageButton>(Resource.Id.patientpastappointments_filter);
            patientpastappointments_filter.Visibility = ViewStates.Visible;
            activity.epiosde_filter.Visibility = ViewStates.Visible;
            if (_viewmodel.PastAppointmentLists != null && _viewmodel.PastAppointmentLists.Count > 0)
            {
                if (NoRecordsFoundText != null)
                {
                    NoRecordsFoundText.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                if (NoRecordsFoundText != null)
                {
                    NoRecordsFoundText.Visibility = ViewStates.Visible;
                }
            }
        }
        /// <summary>
        /// On leaving this page, the past filter button and the activity's has-filter indicator are
        /// hidden, while epiosde_filter is left visible for the other pages.
        /// </summary>
        public void OnPauseFragment(MainActivity activity)
        {
            patientpastappointments_filter = activity.FindViewById<Android.Support.V7.Widget.AppCompatImageButton>(Resource.Id.patientpastappointments_filter);
            patientpastappointments_filter.Visibility = ViewStates.Gone;
            activity.tlbrHasFilter.Visibility = ViewStates.Gone;
            activity.epiosde_filter.Visibility = ViewStates.Visible;
            if (NoRecordsFoundText != null)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Teardown disposes the list subscription, hides the toolbar filter controls and sets the
        /// view model's four past-list message tokens to null.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();           
            _patientpastlist?.Dispose();
            Common.IsPdfDocumentLoaded = false;
            patientpastappointments_filter.Visibility = ViewStates.Gone;
            _thisActivity.tlbrHasFilter.Visibility = ViewStates.Gone;
            _viewmodel._pastDateChangeMessageToken = null;
            _viewmodel._pastAppointmentTypeChangeMessageToken = null;
            _viewmodel._pastClearFilterMessageToken = null;
            _viewmodel._pastProviderFilterMessageToken = null;
        }

        /// <summary>
        /// Builds one row per PastResponseWrapper, and a tap on a row starts navigation to that
        /// item's summary through the shared view model.
        /// </summary>
        public class PatientPastListAdapter : BaseAdapter
        {
            private List<PastResponseWrapper> _episodeAppointmentRequestsList;
            private PatientAppointmentsViewModel _viewModel;
            private Context _context;
            public TextView PatientPastAppointment;
            public TextView PatientPastProvider;
            public TextView PatientPastScduleDate;
            public TextView PatientPastReport;
            public RelativeLayout AppointmentRelativeLayout;
            readonly LayoutInflater inflater;

            public PatientPastListAdapter(List<PastResponseWrapper> episodeAppointmentRequestsList, PatientAppointmentsViewModel viewModel, Context context)
            {
                this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _episodeAppointmentRequestsList = episodeAppointmentRequestsList;
                _viewModel = viewModel;
                _context = context;
            }


            public override int Count
            {
                get
                {
                    if (_episodeAppointmentRequestsList != null)
                    {
                        // A null list counts as zero rows; otherwise the count is the list's
                        // element count.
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
            /// Returns the position itself, boxed as a Java object, rather than the item at that
            /// position.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            /// <summary>
            /// The position is used as the view type, so each row reports a type of its own.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var _episodeAppointmentRequest = _episodeAppointmentRequestsList[position];
                // convertView is not reused; a new row is inflated on every call. The public row
                // fields below therefore always point at the row inflated last.
                convertView = inflater.Inflate(Resource.Layout.Patient_Past_ListView, null);
                AppointmentRelativeLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.appointmentrequestinfoll);
                PatientPastAppointment = convertView.FindViewById<TextView>(Resource.Id.relativemessagedata);
                PatientPastProvider = convertView.FindViewById<TextView>(Resource.Id.studentlevel_provider);
                PatientPastScduleDate = convertView.FindViewById<TextView>(Resource.Id.lastmessagetime);
                // A null or empty appointment type or provider name is shown as "-NA-".
                PatientPastAppointment.Text = (string.IsNullOrEmpty(_episodeAppointmentRequest.Item.AppointmentTypeName)) ? "-NA-": _episodeAppointmentRequest.Item.AppointmentTypeName;
                PatientPastProvider.Text = (string.IsNullOrEmpty(_episodeAppointmentRequest.Item.ProviderName)) ? "-NA-" : _episodeAppointmentRequest.Item.ProviderName;
                if(_episodeAppointmentRequest.Item.ApoointmentDate !=null)
                {
                    // The date is written as two-digit month, two-digit day and four-digit year,
                    // separated by slashes and preceded by a space; a null date shows "-NA-".
                    PatientPastScduleDate.Text = " " + _episodeAppointmentRequest.Item.ApoointmentDate?.ToString("MM/dd/yyyy");                 
                }
                else
                {
                    PatientPastScduleDate.Text = "-NA-";
                }

                AppointmentRelativeLayout.Click -= (sender, eArgs) => ListItemClicked(sender, eArgs, _episodeAppointmentRequest, position);
                // Because every call inflates a new row, this attaches one click handler to that
                // row. The handler captures this position's item for navigation.
                AppointmentRelativeLayout.Click += (sender, eArgs) => ListItemClicked(sender, eArgs, _episodeAppointmentRequest, position);
                return convertView;
            }

            private void ListItemClicked(object sender, EventArgs eArgs, PastResponseWrapper episodeAppointmentRequest, int position)
            {
                // Navigation runs on a thread-pool thread, so the click handler returns at once.
                Task.Run(async () => { await _viewModel.NavigateToPatientPastAppointmentSummaryViewModel(episodeAppointmentRequest); });
            }
        }
    }
}
