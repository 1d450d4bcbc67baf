/*
 * Shows a provider the past appointments of one patient as a scrolling list that loads more
 * entries when the user reaches the end. The fragment receives its view model through the
 * constructor. OnViewCreated sets up the RecyclerView and a scroll listener that starts a paging
 * fetch on the view model. OnResume subscribes to changes of the view model's past-appointment
 * list and binds whatever list is already there. Change notifications either build a new
 * PastListAdapter or hand the new list to the existing one, and the subscription is disposed when
 * the view is destroyed. The adapter fills each row from a ProviderPatientAppointment, including a
 * provider photo loaded by URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.ViewModels;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Android.Support.V7.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.Model;
using Android.Widget;
using Dratador.Mobile.Droid.CustomControls;
using System.Threading.Tasks;
using FFImageLoading;
using Refractored.Controls;
using Android.Graphics;

namespace Dratador.Mobile.Droid.Views.ProviderPatients.PatientsAppointments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientPastAppointmentFragment")]
    public class PatientPastAppointmentFragment : MvxFragment
    {
        /// <summary>
        /// Set in OnViewCreated and used for the title and as the layout manager's context.
        /// </summary>
        MainActivity _thisActivity;
        public ProviderPatientAppointmentViewModel _providerPatientAppointmentViewModel;
        public PastListAdapter _pastListAdapter;
        RecyclerView PastRecyclerView;
        LinearLayoutManager pastLayoutManager;

        /// <summary>
        /// Token of the weak subscription made in OnResume; disposing it stops the change
        /// callbacks.
        /// </summary>
        public IDisposable _patientPastAppointmentChanged;
        /// <summary>
        /// Guards the scroll handler so only one paging request runs at a time; the fetch's
        /// continuation clears it again.
        /// </summary>
        bool isFetching;
        /// <summary>
        /// Becomes true once a paging fetch has started; after that, list change notifications
        /// update the existing adapter instead of creating a new one.
        /// </summary>
        bool isDataLoaded;

        /// <summary>
        /// The adapter reads this view model back through the public field.
        /// </summary>
        public PatientPastAppointmentFragment(ProviderPatientAppointmentViewModel providerPatientAppointmentViewModel)
        {
            _providerPatientAppointmentViewModel = providerPatientAppointmentViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated through MvvmCross so the layout's bindings attach to this fragment's
            // binding context.
            return this.BindingInflate(Resource.Layout.patients_past, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            // Clears the toolbar title while this screen is shown.
            _thisActivity.SetCustomTitle("");
            PastRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.past_recycler_view);
            // When the layout has no past_recycler_view, no layout manager or paging listener is
            // set up.
            if (PastRecyclerView != null)
            {
                // Tells RecyclerView that item changes don't alter its own size, so it can skip
                // re-measuring itself.
                PastRecyclerView.HasFixedSize = true;
                pastLayoutManager = new LinearLayoutManager(_thisActivity);
                XamarinRecyclerViewOnScrollListener pastScrollListener = new XamarinRecyclerViewOnScrollListener(pastLayoutManager);
                pastScrollListener.LoadMoreEvent += (object sender, AbsListView.ScrollStateChangedEventArgs e, int TotalItemCount) =>
                {
                    // Fetches only when the last fully laid-out row is the final item, e.g. with
                    // 20 items, when visible position 19 is reached.
                    if (((LinearLayoutManager)PastRecyclerView.GetLayoutManager()).FindLastVisibleItemPosition() == TotalItemCount - 1)
                    {
                        if (!isFetching)
                        {
                            isFetching = true;
                            // The fetch runs on the thread pool; ContinueWith runs whether the
                            // task succeeds or faults, so isFetching is reset in both cases.
                            Task.Run(async () => await _providerPatientAppointmentViewModel.GetPastAppointmentData(true)
                            .ContinueWith(c => isFetching = false));
                            // Set right after the fetch starts, so the next list change takes the
                            // SetItems path below.
                            isDataLoaded = true;
                        }
                    }
                };
                PastRecyclerView.AddOnScrollListener(pastScrollListener);
                PastRecyclerView.SetLayoutManager(pastLayoutManager);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Drops the previous subscription so repeated resumes keep a single handler.
            _patientPastAppointmentChanged?.Dispose();
            // Weak subscription to changes of the ProviderPatientPastAppointmentList property, so
            // the view model does not keep this fragment alive.
            _patientPastAppointmentChanged = _providerPatientAppointmentViewModel.WeakSubscribe(() => _providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList, (sender, eventArgs) =>
            {
                // Before any paging fetch a change rebuilds the adapter; afterwards the existing
                // adapter takes the new list and NotifyDataSetChanged redraws every row.
                if (!isDataLoaded)
                {
                    BindPatientPastAppointments();
                }
                else
                {
                    // A null or empty list leaves the rows already shown in place.
                    if (_providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList != null &&
                _providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList.Count > 0)
                    {
                        _pastListAdapter.SetItems(_providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList);
                        _pastListAdapter.NotifyDataSetChanged();
                    }
                }
            });
            // Binds the list already held by the view model, since the subscription only reacts to
            // later changes.
            BindPatientPastAppointments();
        }

        /// <summary>
        /// Creates a new adapter over the current list only when it has items; otherwise any
        /// earlier adapter stays. Exceptions are passed to the view model's PostException instead
        /// of propagating.
        /// </summary>
        private void BindPatientPastAppointments()
        {
            try
            {
                if (_providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList != null &&
                    _providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList.Count > 0)
                {
                    _pastListAdapter = new PastListAdapter(this, _providerPatientAppointmentViewModel.ProviderPatientPastAppointmentList);
                    PastRecyclerView.SetAdapter(_pastListAdapter);
                }
            }
            catch (Exception ex)
            {
                _providerPatientAppointmentViewModel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Stops change callbacks once the view is gone, since the handler works on the
            // RecyclerView and adapter.
            _patientPastAppointmentChanged?.Dispose();
        }
    }

    /// <summary>
    /// Holds the list reference it is given; SetItems replaces that reference, and the caller must
    /// then call NotifyDataSetChanged.
    /// </summary>
    public class PastListAdapter : RecyclerView.Adapter
    {
        PatientPastAppointmentFragment _patientPastAppointmentFragment;
        List<ProviderPatientAppointment> _providerPatientPastAppointmentList;
        ProviderPatientAppointmentViewModel _providerPatientAppointmentViewModel;
        public PastListAdapter(PatientPastAppointmentFragment patientPastAppointmentFragment, List<ProviderPatientAppointment> providerPatientPastAppointmentList) : base()
        {
            _patientPastAppointmentFragment = patientPastAppointmentFragment;
            _providerPatientPastAppointmentList = providerPatientPastAppointmentList;
            _providerPatientAppointmentViewModel = patientPastAppointmentFragment._providerPatientAppointmentViewModel;
        }
        /// <summary>
        /// A null list counts as zero items.
        /// </summary>
        public override int ItemCount => _providerPatientPastAppointmentList?.ToArray().Length ?? 0;
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Uses the parent for layout parameters but does not attach, because RecyclerView
            // attaches rows itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.paitent_appointment_past_item, parent, false);
            return new PastListItemViewHolder(itemView);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewHolder = holder as PastListItemViewHolder;
                var appointmentObject = _providerPatientPastAppointmentList[position];
                viewHolder.PastAppointmentType.Text = appointmentObject.AppointmentType;
                viewHolder.PastParticularAppointmentTime.Text = appointmentObject.AppointmentTime;
                viewHolder.PastProviderName.Text = appointmentObject.ProviderName;
                viewHolder.PastAppointmentLocation.Text = appointmentObject.LocationName;

                // A photo value that is null, empty or only whitespace counts as missing.
                // Otherwise the trimmed URL is loaded with a placeholder shown while loading and
                // on error, up to 3 retries 200 ms apart, downsampled to 300 by 300.
                if (!String.IsNullOrEmpty(appointmentObject.ProviderPhoto?.Trim()))
                {
                    viewHolder.PastMemberProfileImage.SetBackgroundResource(0);
                    ImageService.Instance.LoadUrl(appointmentObject.ProviderPhoto.Trim())
                                    .LoadingPlaceholder("https://i.stack.imgur.com/l60Hf.png", FFImageLoading.Work.ImageSource.Url)
                                    .ErrorPlaceholder("https://i.stack.imgur.com/l60Hf.png", FFImageLoading.Work.ImageSource.Url)
                                    .Retry(3, 200)
                                    .DownSample(300, 300)
                                    .Into(viewHolder.PastMemberProfileImage);

                }
                else
                {
                    // Rows are recycled, so both branches reset the image; this one clears any
                    // bitmap left from an earlier row and shows the account-circle drawable.
                    viewHolder.PastMemberProfileImage.SetImageBitmap(null);
                    viewHolder.PastMemberProfileImage.SetBackgroundResource(Resource.Drawable.ic_Account_Circle);
                }

                if (appointmentObject.AppointmentDate != null)
                {
                    // Formatted as abbreviated month and two-digit day, e.g. 5 March gives "Mar
                    // 05" in an English culture.
                    viewHolder.PastAppointmentDate.Text = appointmentObject.AppointmentDate?.ToString("MMM dd");
                }
                else
                {
                    // Cleared rather than left unset so a recycled row does not show the previous
                    // appointment's date.
                    viewHolder.PastAppointmentDate.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                _providerPatientAppointmentViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// A null argument is ignored and the current list is kept.
        /// </summary>
        public void SetItems(List<ProviderPatientAppointment> providerPatientPastAppointmentList)
        {
            if (providerPatientPastAppointmentList != null)
            {
                _providerPatientPastAppointmentList = providerPatientPastAppointmentList;
            }
        }
    }
    /// <summary>
    /// Looks up each row view once so binding does not repeat FindViewById. Property names differ
    /// from the resource ids they read, e.g. PastAppointmentDate reads PastDayText.
    /// </summary>
    class PastListItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView PastAppointmentDate { get; private set; }
        public TextView PastIfTodayDate { get; private set; }
        public TextView PastNumberOfVisits { get; private set; }
        public TextView PastAppointmentType { get; private set; }
        public TextView PastProviderName { get; private set; }
        public TextView PastParticularAppointmentTime { get; private set; }
        public TextView PastAppointmentLocation { get; private set; }
        public LinearLayout PastCallLinearLayout { get; private set; }
        public CircleImageView PastMemberProfileImage { get; private set; }
        public PastListItemViewHolder(View itemView) : base(itemView)
        {
            PastMemberProfileImage = itemView.FindViewById<CircleImageView>(Resource.Id.PastAvatarProfileImage);
            PastIfTodayDate = itemView.FindViewById<TextView>(Resource.Id.PastMonthText);
            PastAppointmentDate = itemView.FindViewById<TextView>(Resource.Id.PastDayText);
            PastNumberOfVisits = itemView.FindViewById<TextView>(Resource.Id.NumberOfPastVisitsText);
            PastAppointmentType = itemView.FindViewById<TextView>(Resource.Id.PastAppointmentType);
            PastProviderName = itemView.FindViewById<TextView>(Resource.Id.PastAppointmentDoctorName);
            PastParticularAppointmentTime = itemView.FindViewById<TextView>(Resource.Id.PastDateTime);
            PastAppointmentLocation = itemView.FindViewById<TextView>(Resource.Id.PastLocationTextView);
            PastCallLinearLayout = itemView.FindViewById<LinearLayout>(Resource.Id.ProviderPastPhoneCallLayout);

        }

    }
}
