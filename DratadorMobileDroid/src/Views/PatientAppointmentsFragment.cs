/*
 * Hosts the upcoming, requested and past appointment pages as tabs in a ViewPager; the page
 * fragments are nested in this fragment and share its view model. SetupViewPager builds the pages
 * and picks their order from a shared flag, and the tab strip follows the pager. Each page change
 * pauses the old page, resumes the new one and broadcasts a clear-filter message. The activity's
 * filter control is shown while this view exists and hidden when it is destroyed.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments;
using Android.Support.Constraints;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views  
{
    [MvxFragmentPresentation(typeof(MainViewModel),
     Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientAppointmentsFragment")]
    class PatientAppointmentsFragment : MvxFragment<PatientAppointmentsViewModel>, ViewPager.IOnPageChangeListener
    {
        TabLayout tabLayout;
        ViewPager viewPager;
        MainActivity _thisActivity;
        PatientPastFrgment patientPastFrgment;
        PatientUpcomingFragment patientUpcomingFragment;
        PatientRequestFragment patientRequestFragment;
        CustomControls.PagerAdapter adapter;
        /// <summary>
        /// Index of the page last selected. It starts at 0, the first page added, and tells
        /// OnPageSelected which page to pause.
        /// </summary>
        int currentPosition;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.PatientAppointments, null);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            (Activity as MainActivity).SetCustomTitle("Patient Appointment");
            _thisActivity = Activity as MainActivity;
            viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            SetupViewPager(viewPager);

            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            tabLayout.SetupWithViewPager(viewPager);
            viewPager.AddOnPageChangeListener(this);
            _thisActivity.epiosde_filter.Visibility = Android.Views.ViewStates.Visible;
        }

        void InditialFragment()
        {
            patientUpcomingFragment = new PatientRequestAppointmentsFragments.PatientUpcomingFragment(this.ViewModel);
            patientRequestFragment = new PatientRequestAppointmentsFragments.PatientRequestFragment(this.ViewModel);
            patientPastFrgment = new PatientRequestAppointmentsFragments.PatientPastFrgment(this.ViewModel);
        }

        public void SetupViewPager(ViewPager viewPager)
        {
            InditialFragment();
            // ChildFragmentManager ties the pages to this fragment's lifecycle rather than the
            // activity's.
            adapter = new CustomControls.PagerAdapter(ChildFragmentManager);

            // With the flag unset, the order is Upcoming, Requested, Past; with it set, Past comes
            // first and opens as the first tab. The flag is cleared in both branches, so it
            // affects only one pager build.
            if (!Common.IsRecordPastAppointmentClick)
            {
                adapter.addFragment(patientUpcomingFragment, "Upcoming");
                adapter.addFragment(patientRequestFragment, "Requested");
                adapter.addFragment(patientPastFrgment, "Past");
                Common.IsRecordPastAppointmentClick=false;
            }
            else
            {
                adapter.addFragment(patientPastFrgment, "Past");
                adapter.addFragment(patientUpcomingFragment, "Upcoming");
                adapter.addFragment(patientRequestFragment, "Requested");
                Common.IsRecordPastAppointmentClick=false;
            }

            viewPager.Adapter = adapter;

        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _thisActivity.epiosde_filter.Visibility = Android.Views.ViewStates.Gone;
        }

        #region IOnPageChangeListener
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
            // Every page must implement FragmentLifecycle or these casts throw. Example: moving
            // from tab 0 to tab 2 pauses GetItem(0), resumes GetItem(2), resets filters through
            // IsClearFilter and the published message, then stores 2.
            var prevFragment = (FragmentLifecycle)adapter.GetItem(currentPosition);
            prevFragment.OnPauseFragment(_thisActivity);
            var currentFragment = (FragmentLifecycle)adapter.GetItem(position);
            currentFragment.OnResumeFragment(_thisActivity);
            _thisActivity.IsClearFilter = true;
            new Core.Utility.PublishMessage().PublishClearFilterChangedMessage(true);
            currentPosition = position;
        }
        #endregion
    }
}
