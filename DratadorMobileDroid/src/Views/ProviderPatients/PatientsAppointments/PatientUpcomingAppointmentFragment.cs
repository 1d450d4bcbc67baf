/*
 * Lists a patient's upcoming appointments in a RecyclerView and pages in more as the user scrolls
 * to the end. The view model is passed into the constructor and shared with the adapter. OnResume
 * weakly subscribes to the view model's upcoming-appointment list and binds once with the current
 * data. A scroll to the last row triggers GetUpcomingAppointmentData(true), guarded by isFetching
 * so only one request runs at a time. After the first load-more, list changes update the existing
 * adapter instead of replacing it. The subscription is disposed when the view is destroyed and
 * renewed on each resume.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs.Fragments;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using FFImageLoading;
using Android.Graphics;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.ProviderPatients.PatientsAppointments
{
    /// <summary>
    /// Shown inside the content_frame container under the main view model's activity.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientUpcomingAppointmentFragment")]
	public class PatientUpcomingAppointmentFragment : MvxFragment
    {
        MainActivity _thisActivity;
        public ProviderPatientAppointmentViewModel _providerPatientAppointmentViewModel;
        RecyclerView UpcomingRecyclerView;
        public UpcomingListAdapter _upcomingListAdapter;
        LinearLayoutManager mLayoutManager;
        /// <summary>
        /// The token returned by WeakSubscribe, kept so the subscription can be ended.
        /// </summary>
        public IDisposable _patientUpcomingAppointmentChanged;
        /// <summary>
        /// isFetching blocks overlapping page requests; isDataLoaded switches list-change handling
        /// from rebuilding the adapter to updating it.
        /// </summary>
        private bool isFetching, isDataLoaded;

		/// <summary>
		/// There is no parameterless constructor, so the fragment always needs its view model
		/// supplied.
		/// </summary>
		public PatientUpcomingAppointmentFragment(ProviderPatientAppointmentViewModel providerPatientAppointmentViewModel)
        {
            _providerPatientAppointmentViewModel = providerPatientAppointmentViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View root = this.BindingInflate(Resource.Layout.fragment_providerpatients_scheduledappointments, null);

            return root;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            // The host activity must be a MainActivity; any other host makes _thisActivity null
            // and this call throws.
            _thisActivity.SetCustomTitle("");

            UpcomingRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.ScheduledAppointmentRecyclerView);
			if (UpcomingRecyclerView != null)
			{
                UpcomingRecyclerView.HasFixedSize = true;
				mLayoutManager = new LinearLayoutManager(_thisActivity);
				var mScrollListener = new XamarinRecyclerViewOnScrollListener(mLayoutManager);
				mScrollListener.LoadMoreEvent += (object sender, AbsListView.ScrollStateChangedEventArgs e, int TotalItemCount) =>
				{
					// Fetches only when the last row is visible. For example, with 20 items, last
					// visible position 19 equals 20 - 1 and a request starts unless one is already
					// running.
					if (((LinearLayoutManager)UpcomingRecyclerView.GetLayoutManager()).FindLastVisibleItemPosition() == (TotalItemCount - 1) && !isFetching)
					{
						isFetching = true;
						// The request runs on the thread pool without being awaited. ContinueWith
						// clears isFetching whether the request succeeds or fails, so paging can
						// resume.
						Task.Run(async () =>
						{
							return await _providerPatientAppointmentViewModel.GetUpcomingAppointmentData(true).ContinueWith(c => { return isFetching = false; });
						});
                        // Set as soon as the request starts. Every later list change then goes
                        // through SetItems on the existing adapter.
                        isDataLoaded = true;
					}
				};

				UpcomingRecyclerView.AddOnScrollListener(mScrollListener);
				UpcomingRecyclerView.SetLayoutManager(mLayoutManager);
            }
        }
        public override void OnResume()
        {
            base.OnResume();
            // Dropping the previous subscription first prevents handlers from piling up over
            // repeated resumes.
            _patientUpcomingAppointmentChanged?.Dispose();
            _patientUpcomingAppointmentChanged = _providerPatientAppointmentViewModel.WeakSubscribe(() => _providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList,
                                          (sender, eventArgs) =>
                                          {
                                              // A null or empty list after a load-more leaves the
                                              // rows already shown untouched.
                                              if (isDataLoaded == false)
                                              {
                                                  BindPatientUpcomingAppointments();
                                              }
                                              else if (_providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList != null
                                                    && _providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList.Count > 0)
                                              {
                                                  _upcomingListAdapter.SetItems(_providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList);
                                                  _upcomingListAdapter.NotifyDataSetChanged();
                                              }
                                          });
            // Binds with whatever data is already present, since the subscription reacts only to
            // later changes.
            BindPatientUpcomingAppointments();
		}

        private void BindPatientUpcomingAppointments()
        {
            try
            {
                // A null or empty list creates no adapter, so an earlier adapter, if any, stays in
                // place.
                if (_providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList != null && _providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList.Count > 0)
                {
                    _upcomingListAdapter = new UpcomingListAdapter(this, _providerPatientAppointmentViewModel.ProviderPatientUpcomingAppointmentList);
                    UpcomingRecyclerView.SetAdapter(_upcomingListAdapter);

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
            // Ends the subscription while the view is gone; OnResume creates a new one.
            _patientUpcomingAppointmentChanged?.Dispose();
        }
	}
}
