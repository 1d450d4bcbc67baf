/*
 * Shows a patient's assessments as a horizontal list of body parts above a vertical list of that
 * part's sides. While resumed, it weakly subscribes to the view model's body-part list. Each
 * change, and each resume, rebuilds the body-part adapter, whose bind of the selected part loads
 * the sides in the background. That load then calls LoadAssesmentAdapter to build the side list on
 * the UI thread. The public fields let those adapters reach back through this fragment for the
 * activity, the view model and the current side adapter.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Linq;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_content, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientAssessmentsFragment")]
    public class ProviderPatientAssessmentsFragment : MvxFragment <ProviderPatientAssessmentsViewModel>
    {
        /// <summary>
        /// Read by the side adapter to post row redraws onto the UI thread.
        /// </summary>
        public MainActivity _thisActivity;

        private TextView PatientAssessmentsToolbarHeaderText;
        private TextView NoAssesmentText;
        private RelativeLayout PatientAssessmentsToolbarHeaderLayout;
        public RecyclerView PatientAssessmentBodyPartRecyclerView;
        public AssessmentBodyPartsCustomAdapter mAdapter;
        /// <summary>
        /// Replaced by each LoadAssesmentAdapter call; the side adapter redraws tapped rows through
        /// this field, so it targets the newest adapter.
        /// </summary>
        public AssesmentBodyPartSideListCustomAdapter assesmentBodyPartSideListCustomAdapter;
        public RecyclerView AssessmentBodyPartSideList;
        #region Initialisation
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.ProviderPatientAssessmentsLayout, null);
        }
        public new ProviderPatientAssessmentsViewModel ViewModel
        {
            get => base.ViewModel;
            set => base.ViewModel = value;
        }
        #endregion

        RecyclerView.LayoutManager mLayoutManager;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                (Activity as MainActivity).SetCustomTitle("");
                _thisActivity = Activity as MainActivity;
                PatientAssessmentsToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.ProviderPatientHeaderLayout);
                PatientAssessmentsToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.provider_patient_label);
                PatientAssessmentsToolbarHeaderText.Visibility = ViewStates.Visible;
                PatientAssessmentsToolbarHeaderLayout.Visibility = ViewStates.Visible;
                PatientAssessmentsToolbarHeaderText.Text = "Assessments";
                PatientAssessmentBodyPartRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.PatientAssessmentBodyPartList);
                NoAssesmentText = view.FindViewById<TextView>(Resource.Id.NoAssesmentText);
                // Body parts scroll sideways as a row of buttons.
                assesmentbodyPart = new LinearLayoutManager(_thisActivity, LinearLayoutManager.Horizontal, false);
                PatientAssessmentBodyPartRecyclerView.SetLayoutManager(assesmentbodyPart);
                mLayoutManager = new LinearLayoutManager(_thisActivity);
                AssessmentBodyPartSideList = view.FindViewById<RecyclerView>(Resource.Id.AssessmentBodyPartSideList);
                mLayoutManager = new LinearLayoutManager(this.Context);
                AssessmentBodyPartSideList.SetLayoutManager(mLayoutManager);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        private System.IDisposable _bodyPartsListChanged;
        public override void OnResume()
        {
            base.OnResume();
            // Any earlier subscription is disposed first so repeated resumes don't stack handlers.
            _bodyPartsListChanged?.Dispose();
            // Change notifications pass true and the resume call passes false, so only a change
            // can reveal the no-assessments text.
            _bodyPartsListChanged = ViewModel.WeakSubscribe(() => ViewModel.ProviderPatientAssesmentBodyPartList,
                (sender, eventArgs) => BindPatientBodyPartsList(true));
            BindPatientBodyPartsList(false);
        }
        public override void OnPause()
        {
            // Dropping the subscription while paused keeps change notifications away from the
            // views; OnResume rebinds from the current list.
            _bodyPartsListChanged?.Dispose();
            _bodyPartsListChanged = null;
            base.OnPause();
        }
        private void BindPatientBodyPartsList(bool isInitialLoad)
        {
            // For example, a list of three body parts shows the selector, while a null list, a
            // null inner list or a zero count hides it.
            if (ViewModel.ProviderPatientAssesmentBodyPartList != null &&
                ViewModel.ProviderPatientAssesmentBodyPartList.providerPatientAssesmentBodyParts != null &&
                ViewModel.ProviderPatientAssesmentBodyPartList.providerPatientAssesmentBodyParts.Count > 0)
            {
                NoAssesmentText.Visibility = ViewStates.Gone;
                PatientAssessmentBodyPartRecyclerView.Visibility = ViewStates.Visible;
                // A new adapter each time picks up the current list, since the adapter reads it
                // only in its constructor; its selection starts at the first body part.
                mAdapter = new AssessmentBodyPartsCustomAdapter(_thisActivity, this);
                PatientAssessmentBodyPartRecyclerView.SetAdapter(mAdapter);
            }
            else
            {
                PatientAssessmentBodyPartRecyclerView.Visibility = ViewStates.Gone;
                if (isInitialLoad)
                {
                    NoAssesmentText.Visibility = ViewStates.Visible;
                }
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // These header views belong to the activity, so they are hidden here or they would
            // stay visible on the next screen.
            PatientAssessmentsToolbarHeaderLayout.Visibility = ViewStates.Gone;
            PatientAssessmentsToolbarHeaderText.Visibility = ViewStates.Gone;
        }     
        private RecyclerView.LayoutManager assesmentbodyPart;
        public void LoadAssesmentAdapter(int? bodyPartId)
        {
            // Called from a background task, so the view work is posted to the UI thread.
            _thisActivity.RunOnUiThread(() =>
            {
                // Gathers the sides of every body part whose id equals bodyPartId into one list;
                // one part with two sides yields two rows.
                var allBodyPartSide = ViewModel.ProviderPatientAssesmentBodyPartList.providerPatientAssesmentBodyParts.Where(b => b.BodyPartId.Equals(bodyPartId)).SelectMany(bs => bs.BodyPartSides).ToList();
                assesmentBodyPartSideListCustomAdapter = new AssesmentBodyPartSideListCustomAdapter(_thisActivity, this, allBodyPartSide);
                AssessmentBodyPartSideList.SetAdapter(assesmentBodyPartSideListCustomAdapter);
            });
        }
    }
}
