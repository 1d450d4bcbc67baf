/*
 * Shows the patient appointments screen: a toolbar header labelled Appointments above a tab strip
 * and a pager with Upcoming and Past pages. Both page fragments are built with this fragment's
 * view model and share its state. OnViewCreated sets the pager's adapter before
 * SetupWithViewPager, because the tabs take their titles from the adapter's pages. The fragment
 * also registers itself as the pager's page listener and records the selected page.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Views.ProviderPatients.PatientsAppointments;
using PagerAdapter = Dratador.Mobile.Droid.CustomControls.PagerAdapter;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_content, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientAppointmentFragment")]
    public class ProviderPatientAppointmentFragment : MvxFragment<ProviderPatientAppointmentViewModel>, ViewPager.IOnPageChangeListener
    {
        private MainActivity _thisActivity;
        private ViewPager _viewPager;
        private TabLayout _tabLayout;
        private PagerAdapter _adapter;
        private int currentPosition;
        PatientPastAppointmentFragment _patientPastAppointmentFragment;
        PatientUpcomingAppointmentFragment _patientUpcomingAppointmentFragment;
        private TextView PatientAppointmentToolbarHeaderText;
        private RelativeLayout PatientAppointmentToolbarHeaderLayout;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflating through MvvmCross lets bindings declared in the layout attach to
            // ViewModel.
            return this.BindingInflate(Resource.Layout.ProviderPatientAppointmentLayout, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("");
            // The header views are looked up on the activity rather than this fragment's view, so
            // they belong to the host layout.
            PatientAppointmentToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.ProviderPatientHeaderLayout);
            PatientAppointmentToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.provider_patient_label);
            PatientAppointmentToolbarHeaderText.Visibility = ViewStates.Visible;
            PatientAppointmentToolbarHeaderLayout.Visibility = ViewStates.Visible;
            PatientAppointmentToolbarHeaderText.Text = "Appointments";

            _viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            SetupViewPager(_viewPager);

            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            _tabLayout.SetupWithViewPager(_viewPager);
           
            _viewPager.AddOnPageChangeListener(this);
     
        }
        public void SetupViewPager(ViewPager viewPager)
        {
            // The page fragments must exist before they are added; tab order follows adding order,
            // so Upcoming is page 0 and Past page 1.
            InditialFragment();
            // ChildFragmentManager is used because the pages are fragments nested inside this one.
            _adapter = new PagerAdapter(this.ChildFragmentManager);
            _adapter.addFragment(_patientUpcomingAppointmentFragment, "Upcoming");
            _adapter.addFragment(_patientPastAppointmentFragment, "Past");
            viewPager.Adapter = _adapter;
        }
        private void InditialFragment()
        {
            _patientUpcomingAppointmentFragment = new PatientUpcomingAppointmentFragment(this.ViewModel);
            _patientPastAppointmentFragment = new PatientPastAppointmentFragment(this.ViewModel);
        }
        /// <summary>
        /// The scroll callbacks are required by the listener interface and do nothing here.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {

        }

        public void OnPageScrollStateChanged(int state)
        {

        }

        /// <summary>
        /// currentPosition holds the selected page index, 0 for Upcoming and 1 for Past.
        /// </summary>
        public void OnPageSelected(int position)
        {
            currentPosition = position;
        }
    }
}
