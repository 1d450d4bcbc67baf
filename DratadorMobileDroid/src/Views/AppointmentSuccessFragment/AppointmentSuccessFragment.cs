/*
 * Shows the confirmation screen after an appointment request, with either the online or the
 * in-person panel chosen by the shared static flags in Constants. Its OK button resolves the
 * MvvmCross navigation service and opens the scheduling screen again. When its view is torn down,
 * it trims the activity's back stack down to its first entry, which removes the screens pushed
 * during the request flow.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Views.AppointmentSuccessFragment
{
    /// <summary>
    /// Shown inside the content frame of the host for MainViewModel and added to the back stack,
    /// which is the stack OnDestroyView later trims.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.AppointmentSuccessFragment")]
    public class AppointmentSuccessFragment : MvxFragment<AppointmentSuccessViewModel>
    {
        private LinearLayout OnlineSelected, InPersonSelected;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.AppointmentSuccessScreen, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            MainActivity _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle(" ");

            OnlineSelected = view.FindViewById<LinearLayout>(Resource.Id.onlineSelected);
            InPersonSelected = view.FindViewById<LinearLayout>(Resource.Id.inPersonSelected);

            // The two checks run in turn, so if both flags are true the in-person panel wins; if
            // neither is true, both panels keep the visibility set in the layout.
            if (Constants.IsPatientOnline)
            {
                OnlineSelected.Visibility = ViewStates.Visible;
                InPersonSelected.Visibility = ViewStates.Gone;
            }
            
            if (Constants.IsPatientInPerson)
            {
                InPersonSelected.Visibility = ViewStates.Visible;
                OnlineSelected.Visibility = ViewStates.Gone;
            }

            var AppointmentSuccessOkBtn = view.FindViewById<Button>(Resource.Id.AppointmentSuccessOkBtn);
            // Removing before adding keeps at most one copy of the handler on the button.
            AppointmentSuccessOkBtn.Click -= AppointmentSuccessOkBtn_Click;
            AppointmentSuccessOkBtn.Click += AppointmentSuccessOkBtn_Click;
        }

        void AppointmentSuccessOkBtn_Click(object sender, System.EventArgs e)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Navigate<ScheduleAnAppointmentViewModel>();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            var fragmentManager = this.Activity.SupportFragmentManager;
            // Popping after the state is saved would throw, and a destroyed manager can no longer
            // pop, so both cases skip the trim.
            if (fragmentManager.IsStateSaved || fragmentManager.IsDestroyed)
                return;
            var count = this.Activity.SupportFragmentManager.BackStackEntryCount;
            // Starting at 1 keeps entry 0. PopBackStack is queued rather than run at once, so the
            // count and indexes stay those of the stack as read here. Popping entry 1 inclusively
            // already removes everything above it; with 3 entries, the ids at indexes 1 and 2 are
            // both queued.
            for (int i = 1; i < count; i++)
            {
                var entryId = this.Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;
                
                fragmentManager.PopBackStack(entryId, FragmentManager.PopBackStackInclusive);
            }
        }
    }
}
