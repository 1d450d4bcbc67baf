/*
 * Drives the appointment request form, where the user picks a body part, a doctor, a time slot and
 * a visit mode, online or in person. The picker fields are non-focusable edit texts whose clicks
 * open a dialog or call navigation methods on the view model. The visit mode lives in static flags
 * in Constants, so OnViewCreated can rebuild the matching layout when the user comes back. The
 * body part list arrives through a weak subscription taken in OnResume and dropped in
 * OnDestroyView, and is handed to the picker dialog. Common.IsBackStackEventSelected decides in
 * OnDestroy whether the whole back stack is cleared and the appointments list opened.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.ScheduleAnAppointmentFragment")]
    public class ScheduleAnAppointmentFragment : MvxFragment<ScheduleAnAppointmentViewModel>
    {
        BodyPartRangeListDialogFragment _bodyPartRangeListDialogFragment;
        /// <summary>
        /// Token for the BodyPartList subscription; null means none is active, which OnResume uses
        /// so that it subscribes only once.
        /// </summary>
        IDisposable _bodyparts;
        /// <summary>
        /// Stays null until the view model raises a BodyPartList change with a non-null value; the
        /// picker dialog gets whatever is held here at click time.
        /// </summary>
        List<ChiefComplaintBodyPart> bodypartsList;
        /// <summary>
        /// Public so the notes dialog can outline the body part field after its Continue succeeds.
        /// </summary>
        public EditText SelectDoctor, ProviderTimeSlotsBtn, PatientBodyPartText;

        private Button PatientOnlineButton;
        private EditText PatientInPerson, PersonCancelLocation;
        MainActivity _thisActivity;
        LinearLayout LinearLayoutOnline, LinearLayoutInPerson, LinearLayoutCancel;
        /// <summary>
        /// Public for the same reason: the notes dialog swaps the greeting text and hides the
        /// second header.
        /// </summary>
        public TextView WelcomeHeader1, WelcomeHeader2;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.RequestAppointmentHelpScreen, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("");

            try
            {
                PatientBodyPartText = view.FindViewById<EditText>(Resource.Id.PatientBodyPartText);
                // Not focusable, so the first tap raises Click instead of focusing the field and
                // showing the keyboard; the same holds for the other picker fields below.
                PatientBodyPartText.Focusable = false;
                // Removing before adding keeps at most one copy of each handler on a view.
                PatientBodyPartText.Click -= PatientBodyPartText_Click;
                PatientBodyPartText.Click += PatientBodyPartText_Click;

                SelectDoctor = view.FindViewById<EditText>(Resource.Id.selectDoctorforAppt);
                SelectDoctor.Focusable = false;
                SelectDoctor.Click -= SelectDoctor_Click;
                SelectDoctor.Click += SelectDoctor_Click;

                ProviderTimeSlotsBtn = view.FindViewById<EditText>(Resource.Id.ProviderTimeSlotsBtn);
                ProviderTimeSlotsBtn.Focusable = false;
                ProviderTimeSlotsBtn.Click -= ProviderTimeSlotsBtn_Click;
                ProviderTimeSlotsBtn.Click += ProviderTimeSlotsBtn_Click;

                PatientOnlineButton = view.FindViewById<Button>(Resource.Id.patientOnline);
                PatientOnlineButton.Click -= PatientOnlineButton_Click;
                PatientOnlineButton.Click += PatientOnlineButton_Click;

                PatientInPerson = view.FindViewById<EditText>(Resource.Id.patientInPerson);
                PatientInPerson.Focusable = false;
                PatientInPerson.Click -= PatientInPerson_Click;
                PatientInPerson.Click += PatientInPerson_Click;

                PersonCancelLocation = view.FindViewById<EditText>(Resource.Id.personCancelLocation);
                PersonCancelLocation.Focusable = false;
                PersonCancelLocation.Click -= PersonCancelLocation_Click;
                PersonCancelLocation.Click += PersonCancelLocation_Click;

                LinearLayoutOnline = view.FindViewById<LinearLayout>(Resource.Id.linearlayoutOnline);
                LinearLayoutInPerson = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutInPerson);
                LinearLayoutCancel = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutCancel);

                WelcomeHeader1 = view.FindViewById<TextView>(Resource.Id.WelcomeHeader1);
                WelcomeHeader2 = view.FindViewById<TextView>(Resource.Id.WelcomeHeader2);

                // In-person is tested first, so it wins if both flags are set. Each of these two
                // branches shows only the chosen mode plus the cancel row and outlines the chosen
                // one in blue.
                if (Constants.IsPatientInPerson)
                {
                    LinearLayoutOnline.Visibility = ViewStates.Gone;
                    LinearLayoutInPerson.Visibility = ViewStates.Visible;
                    LinearLayoutCancel.Visibility = ViewStates.Visible;
                    PatientOnlineButton.Visibility = ViewStates.Gone;
                    PatientInPerson.Visibility = ViewStates.Visible;
                    PersonCancelLocation.Visibility = ViewStates.Visible;
                    LinearLayoutInPerson.SetBackgroundResource(Resource.Drawable.border_blue_24);
                }
                else if (Constants.IsPatientOnline)
                {
                    LinearLayoutOnline.Visibility = ViewStates.Visible;
                    LinearLayoutInPerson.Visibility = ViewStates.Gone;
                    LinearLayoutCancel.Visibility = ViewStates.Visible;
                    PatientOnlineButton.Visibility = ViewStates.Visible;
                    PatientInPerson.Visibility = ViewStates.Gone;
                    PersonCancelLocation.Visibility = ViewStates.Visible;
                    LinearLayoutOnline.SetBackgroundResource(Resource.Drawable.border_blue_24);
                }
                else
                {

                    // With neither mode chosen, both options are offered and the cancel row stays
                    // hidden, the same layout PersonCancelLocation_Click restores.
                    LinearLayoutOnline.Visibility = ViewStates.Visible;
                    LinearLayoutInPerson.Visibility = ViewStates.Visible;
                    LinearLayoutCancel.Visibility = ViewStates.Gone;
                    PatientInPerson.Visibility = ViewStates.Visible;
                    PatientOnlineButton.Visibility = ViewStates.Visible;
                    PersonCancelLocation.Visibility = ViewStates.Gone;
                }


                // A body part already held by the view model outlines its field and swaps the
                // greeting for the continue prompt, the same change the notes dialog makes on
                // Continue.
                if (!string.IsNullOrEmpty(ViewModel.BodyPartName))
                {
                    PatientBodyPartText.SetBackgroundResource(Resource.Drawable.border_blue_24);
                    this.WelcomeHeader1.Text = "Please continue to complete your request.";
                    WelcomeHeader2.Visibility = ViewStates.Gone;
                }

                // Likewise, a provider already chosen outlines the doctor field.
                if (!string.IsNullOrEmpty(ViewModel.ProviderName))
                {
                    SelectDoctor.SetBackgroundResource(Resource.Drawable.border_blue_24);
                }
            }
            catch (Exception exception)
            {
                // Any failure while wiring the view is handed to the view model instead of
                // escaping the lifecycle call.
                ViewModel.PostException(exception);
            }

        }

        private void PatientOnlineButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Online needs a body part first. Choosing it clears any location name, location
                // id and practice location id left by an in-person choice, then sets the online
                // flag and clears the in-person one, so OnViewCreated rebuilds this layout later.
                if (string.IsNullOrEmpty(ViewModel.BodyPartName))
                {
                    Toast.MakeText(_thisActivity, "Please select the Body Part.", ToastLength.Long).Show();
                }
                else
                {
                    ViewModel.LocationId = null;
                    ViewModel.LocationName = null;
                    ViewModel.PracticeLocationId = null;
                    Constants.IsPatientOnline = true;
                    Constants.IsPatientInPerson = false;
                    PatientOnlineButton.Visibility = ViewStates.Visible;
                    PatientInPerson.Visibility = ViewStates.Gone;
                    PersonCancelLocation.Visibility = ViewStates.Visible;
                    LinearLayoutOnline.Visibility = ViewStates.Visible;
                    LinearLayoutInPerson.Visibility = ViewStates.Gone;
                    LinearLayoutCancel.Visibility = ViewStates.Visible;
                    LinearLayoutOnline.SetBackgroundResource(Resource.Drawable.border_blue_24);
                }


            }
            catch (Exception er)
            {
                ViewModel.PostException(er);
            }

        }
        private void PatientInPerson_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens here unless CheckLocationPermissions returns true.
                if (_thisActivity.CheckLocationPermissions())
                {
                    // Cleared before leaving for the location screen, so OnDestroy of this
                    // fragment does not clear the back stack; the doctor and time slot handlers
                    // reset it as well.
                    Common.IsBackStackEventSelected = false;
                    if (string.IsNullOrEmpty(ViewModel.BodyPartName))
                    {
                        Toast.MakeText(_thisActivity, "Please select the Body Part.", ToastLength.Long).Show();
                    }
                    else
                    {
                        PatientInPerson.Visibility = ViewStates.Visible;
                        PatientOnlineButton.Visibility = ViewStates.Gone;
                        PersonCancelLocation.Visibility = ViewStates.Visible;
                        LinearLayoutOnline.Visibility = ViewStates.Gone;
                        LinearLayoutInPerson.Visibility = ViewStates.Visible;
                        LinearLayoutCancel.Visibility = ViewStates.Visible;

                        // The stored coordinates in Common go to the location screen. The
                        // in-person flag is not set here, so on return OnViewCreated picks the
                        // layout from whatever the flags hold then.
                        ViewModel.NavigateToLocationForAppointment(Common.LocationLatitude, Common.LocationLongitude);
                        LinearLayoutInPerson.SetBackgroundResource(Resource.Drawable.border_blue_24);
                    }
                }
            }
            catch (Exception er)
            {
                ViewModel.PostException(er);
            }
        }

        private void PersonCancelLocation_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets the visit mode entirely: both flags false, location fields emptied and
                // both highlights removed, followed by the neutral layout that OnViewCreated also
                // uses when no mode is set.
                Constants.IsPatientInPerson = false;
                Constants.IsPatientOnline = false;
                PatientInPerson.Text = "In person";
                ViewModel.LocationName = string.Empty;
                ViewModel.LocationId = null;
                ViewModel.PracticeLocationId = null;
                LinearLayoutInPerson.Background = null;
                LinearLayoutOnline.Background = null;

                LinearLayoutOnline.Visibility = ViewStates.Visible;
                LinearLayoutInPerson.Visibility = ViewStates.Visible;
                LinearLayoutCancel.Visibility = ViewStates.Gone;
                PatientInPerson.Visibility = ViewStates.Visible;
                PatientOnlineButton.Visibility = ViewStates.Visible;
                PersonCancelLocation.Visibility = ViewStates.Gone;
            }
            catch (Exception er)
            {
                ViewModel.PostException(er);
            }
        }

        void SelectDoctor_Click(object sender, EventArgs e)
        {

            try
            {
                ViewModel.NavigateToSelectDoctorForAppointment();
                Common.IsBackStackEventSelected = false;
            }
            catch (Exception exception)
            {
                ViewModel.PostException(exception);
            }
        }


        void ProviderTimeSlotsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.IsBackStackEventSelected = false;
                ViewModel.NavigateToSelectProviderTimeSlots();
            }
            catch (Exception exception)
            {
                ViewModel.PostException(exception);
            }
        }

        void PatientBodyPartText_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives this fragment and the view model along with the list, which
                // is still null if no BodyPartList change has arrived yet.
                FragmentManager fm = FragmentManager;
                _bodyPartRangeListDialogFragment = new BodyPartRangeListDialogFragment(this, ViewModel, bodypartsList);
                _bodyPartRangeListDialogFragment.Show(fm, "Dialog Fragment");
            }
            catch (Exception exception)
            {
                ViewModel.PostException(exception);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            try
            {
                // Subscribe only when no token exists, so repeated resumes do not stack handlers;
                // OnDestroyView disposes and nulls the token, so the next view subscribes again.
                if (_bodyparts == null)
                {
                    // The handler runs only on later changes of BodyPartList; a list already set
                    // before this call is not copied into bodypartsList until the property changes
                    // again.
                    _bodyparts = ViewModel.WeakSubscribe(() => ViewModel.BodyPartList, (sender, eventArgs) =>
                    {
                        // A null list leaves the previous bodypartsList in place.
                        if (ViewModel.BodyPartList != null)
                        {
                            bodypartsList = ViewModel.BodyPartList.ChiefComplaintBodyPartsList;
                        }
                    });
              
                }
             
            }
            catch (Exception exception)
            {
                ViewModel.PostException(exception);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            try
            {
                base.OnDestroyView();
                // Releases the subscription together with the view and nulls the token so OnResume
                // subscribes afresh.
                _bodyparts?.Dispose();
                _bodyparts = null;
            }
            catch (Exception exception)
            {
                ViewModel.PostException(exception);
            }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                // The handlers that leave for another screen of this flow clear the flag; if it is
                // still set when the fragment is destroyed, the stack is emptied and the
                // appointments list opened.
                if (Common.IsBackStackEventSelected)
                {
                    FragmentManager fm = Activity.SupportFragmentManager;
                    var count = this.Activity.SupportFragmentManager.BackStackEntryCount;
                    // Starting at 0 clears every entry, unlike AppointmentSuccessFragment, which
                    // keeps the first. Pops are queued, so the count and indexes refer to the
                    // stack as read before the loop.
                    for (int i = 0; i < count; i++)
                    {
                        var entryId = this.Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;

                        fm.PopBackStack(entryId, FragmentManager.PopBackStackInclusive);
                    }
                    // Cleared before navigating so this clearing runs only once per setting of the
                    // flag.
                    Common.IsBackStackEventSelected = false;
                    Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Navigate<PatientAppointmentsViewModel>();
                }
            }
            catch (Exception exception)
            {
                ViewModel.PostException(exception);
            }
        }
    }
}
