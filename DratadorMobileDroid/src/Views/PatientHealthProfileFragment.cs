/*
 * Hosts the tabbed "My Health" screen: a ViewPager filled with child page fragments that all share
 * this fragment's PatientHealthProfileViewModel, with a TabLayout showing each page's title.
 * Constants.IsNavigatedFromMyHealthTab chooses between the full set of seven pages and a reduced
 * set of four. The activity's epiosde_filter button is shown while this view exists and hidden
 * again in OnDestroyView.
 */
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Android.Runtime;
using Android.Support.V7.Widget;
using Dratador.Mobile.Droid.Activities;
using Android.OS;
using Android.Views;
using Dratador.Mobile.Droid.Extensions;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Views.PatientHealthProfileFragments;
using Dratador.Mobile.Droid.CustomControls;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainViewModelContent, addToBackStack: true, PopBackStack.Normal)]
    [Register("dratador.mobile.droid.views.PatientHealthProfileFragment")]
    public class PatientHealthProfileFragment : MvxFragment<PatientHealthProfileViewModel>
    {
        TabLayout tabLayout;
        ViewPager viewPager;
        /// <summary>
        /// Child pages, created in InitialFragment; each receives the parent view model instead of
        /// resolving its own.
        /// </summary>
        VisitsEncountersFrgament visitsEncountersFrgament;
        PatientProblemsFragment patientProblemsFragment;
        PatientAllergiesFragment patientAllergiesFragment;
        PatientMedicationsFragment patientMedicationsFragment;
        PatientProcedureFragment patientProcedureFragment;
        PatientLabsFragment patientLabsFragment;
        PatientDocumentFragment patientDocumentFragment;
        /// <summary>
        /// Set in OnViewCreated from the host activity cast to MainActivity and used to reach the
        /// shared filter button.
        /// </summary>
        public MainActivity _thisActivity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.patienthealthprofilefragment, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (base.Activity as MainActivity).SetCustomTitle("My Health");
            _thisActivity = (Activity as MainActivity);
            viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            // The adapter is filled and attached before the tabs are linked, so the TabLayout
            // takes its titles from the pages already added.
            SetupViewPager(viewPager);
            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            tabLayout.SetupWithViewPager(viewPager);
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Creates a new instance of every page each time the pager is set up, so a recreated view
        /// gets fresh child fragments.
        /// </summary>
        private void InitialFragment()
        {
            visitsEncountersFrgament = new VisitsEncountersFrgament(ViewModel);
            patientProblemsFragment = new PatientProblemsFragment(ViewModel);
            patientAllergiesFragment = new PatientAllergiesFragment(ViewModel);
            patientMedicationsFragment = new PatientMedicationsFragment(ViewModel);
            patientProcedureFragment = new PatientProcedureFragment(ViewModel);
            patientLabsFragment = new PatientLabsFragment(ViewModel);
            patientDocumentFragment = new PatientDocumentFragment(ViewModel);
        }

        public void SetupViewPager(ViewPager viewPager)
        {
            InitialFragment();
            // ChildFragmentManager is used because the pages are nested inside this fragment.
            CustomControls.PagerAdapter adapter = new CustomControls.PagerAdapter(ChildFragmentManager);
            // From the My Health tab all seven pages are added in this order; otherwise only
            // Diagnosis, Allergies, Medications and Labs / Orders, and the other three pages are
            // created but not added.
            if (Constants.IsNavigatedFromMyHealthTab)
            {
                adapter.addFragment(visitsEncountersFrgament, "Visits / Encounters");
                adapter.addFragment(patientProblemsFragment, "Diagnosis");
                adapter.addFragment(patientAllergiesFragment, "Allergies");
                adapter.addFragment(patientMedicationsFragment, "Medications");
                adapter.addFragment(patientProcedureFragment, "Procedures / Surgeries");
                adapter.addFragment(patientLabsFragment, "Labs / Orders");
                adapter.addFragment(patientDocumentFragment, "Documents");
            }
            else
            {
                adapter.addFragment(patientProblemsFragment, "Diagnosis");
                adapter.addFragment(patientAllergiesFragment, "Allergies");
                adapter.addFragment(patientMedicationsFragment, "Medications");
                adapter.addFragment(patientLabsFragment, "Labs / Orders");
            }
            viewPager.Adapter = adapter;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Hides the filter button that OnViewCreated showed.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
    }
}
