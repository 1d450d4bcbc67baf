/*
 * Shows the details of one patient case: the case number in the activity's toolbar header, four
 * tappable sections that ask the view model to navigate, and the case's insurance list.
 * OnViewCreated wires the views and click handlers. OnResume rebuilds the insurance adapter from
 * ViewModel.PatientInsuranceList each time, and OnDestroyView hides the shared toolbar header.
 * Failures, including those from awaited navigation, are passed to the view model's PostException.
 */
using System;
using Android.Support.V7.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Model;
using MvvmCross.Platforms.Android.Views;
using Android.Content;
using Android.App;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using System.Threading.Tasks;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    /// <summary>
    /// Presented in MainViewModel's content_frame container and added to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientCaseDetailsFragment")]
    public class ProviderPatientCaseDetailsFragment : MvxFragment<ProviderPatientCaseDetailsViewModel>
    {
        MainActivity _thisActivity;
        TextView PatientCaseDetailToolbarHeaderText;
        TextView InsuranceNotFoundText;
        RelativeLayout PatientCaseDetailToolbarHeaderLayout;

        RecyclerView InsuranceListRecyclerView;
        /// <summary>
        /// Rebuilt on every resume; it is public, so other code can reach the current adapter.
        /// </summary>
        public PatientInsuarnceListCustomAdapter mAdapter;
        RecyclerView.LayoutManager mLayoutManager;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.my_dratador_update_details_other, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                (Activity as MainActivity).SetCustomTitle("");

                _thisActivity = Activity as MainActivity;

                PatientCaseDetailToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.provider_toolbar_header_layout);
                PatientCaseDetailToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.provider_toolbar_header_text);
                PatientCaseDetailToolbarHeaderText.Visibility = ViewStates.Visible;
                PatientCaseDetailToolbarHeaderLayout.Visibility = ViewStates.Visible;
                // The toolbar header is shared with other fragments; here it shows the view
                // model's case number.
                PatientCaseDetailToolbarHeaderText.Text = ViewModel.PatientCaseNumber;

                // Removing each handler before adding it keeps at most one subscription per
                // section layout, even if this method runs again on the same view.
                view.FindViewById<LinearLayout>(Resource.Id.CareTeamLayout).Click -= CareTeamLayout_Click;
                view.FindViewById<LinearLayout>(Resource.Id.CareTeamLayout).Click += CareTeamLayout_Click;

                view.FindViewById<LinearLayout>(Resource.Id.DocumentLayout).Click -= DocumentLayout_Click;
                view.FindViewById<LinearLayout>(Resource.Id.DocumentLayout).Click += DocumentLayout_Click;

                view.FindViewById<LinearLayout>(Resource.Id.ProviderPatientAppointmentListLayout).Click -= AppointmentLayout_Click;
                view.FindViewById<LinearLayout>(Resource.Id.ProviderPatientAppointmentListLayout).Click += AppointmentLayout_Click;

                view.FindViewById<LinearLayout>(Resource.Id.AssesmentsLayout).Click -= AssesmentsLayout_Click;
                view.FindViewById<LinearLayout>(Resource.Id.AssesmentsLayout).Click += AssesmentsLayout_Click;

                // Whether this text or the list is visible is decided later, in
                // BindPatientInsuranceList.
                InsuranceNotFoundText = view.FindViewById<TextView>(Resource.Id.InsurenceNotFoundText);

                InsuranceListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.PatientInsuranceRecyclerView);
                mLayoutManager = new LinearLayoutManager(Context);
                InsuranceListRecyclerView.SetLayoutManager(mLayoutManager);

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Rebinding on each resume rereads the view model's list, so the rows match the list
            // as it stands at that resume.
            BindPatientInsuranceList();
        }

        private void BindPatientInsuranceList()
        {
            try
            {

                // A null or empty list shows the not-found text and hides the recycler.
                if (ViewModel.PatientInsuranceList != null && ViewModel.PatientInsuranceList.Count > 0)
                {
                    InsuranceNotFoundText.Visibility = ViewStates.Gone;
                    InsuranceListRecyclerView.Visibility = ViewStates.Visible;

                    // The adapter reads PatientInsuranceList from this fragment's view model
                    // itself, so only the fragment is passed along with the activity.
                    mAdapter = new PatientInsuarnceListCustomAdapter(_thisActivity, this);
                    InsuranceListRecyclerView.SetAdapter(mAdapter);
                }
                else
                {
                    InsuranceNotFoundText.Visibility = ViewStates.Visible;
                    InsuranceListRecyclerView.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// This async void handler awaits the work inside try, so a failing navigation still
        /// reaches PostException instead of escaping the event handler. Task.Run starts the
        /// navigation on a thread-pool thread.
        /// </summary>
        private async void AssesmentsLayout_Click(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(async () =>
                {
                    await ViewModel.NavigateToPatientAssessmentsViewModel();
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private async void AppointmentLayout_Click(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(async () =>
                {
                    await ViewModel.NavigateToPatientAppointmentsViewModel();
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private async void DocumentLayout_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other three sections, document navigation is awaited directly,
                // without Task.Run, so it begins on the calling thread.
                await ViewModel.NavigateToPatientDocumentsViewModel();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private async void CareTeamLayout_Click(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(async () =>
                {
                    await ViewModel.NavigateToPatientCareTeamViewModel();
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Hiding the shared toolbar header here keeps it from staying visible over whatever
            // the activity shows next.
            PatientCaseDetailToolbarHeaderText.Visibility = ViewStates.Gone;
            PatientCaseDetailToolbarHeaderLayout.Visibility = ViewStates.Gone;
        }
    }
}
