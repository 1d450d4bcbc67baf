/*
 * Shows the welcome screen, sets its title and hides the main activity's calendar, episode and
 * patient buttons. When UserAccount.UserName is empty, it subscribes to the activity's back-press
 * event so that Back closes the activity, and OnDestroyView removes that subscription.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    public class WelcomeFragment : MvvmCross.Droid.Support.V4.MvxFragment
    {
        private MainActivity _thisActivity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_welcome, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            (this.Activity as MainActivity).SetCustomTitle("Welcome");

            _thisActivity = this.Activity as MainActivity;

            _thisActivity.FindViewById<ImageButton>(Resource.Id.calendar_button).Visibility = ViewStates.Gone;
            _thisActivity.FindViewById<ImageButton>(Resource.Id.episode_button).Visibility = ViewStates.Gone;
            _thisActivity.FindViewById<ImageButton>(Resource.Id.patient_button).Visibility = ViewStates.Gone;

            if (string.IsNullOrEmpty(UserAccount.UserName))
            {
                // Removing the handler before adding it keeps a single subscription if the view is
                // created again.
                _thisActivity.OnBackPressKeyEvent -= onWelcomeFragmentBackpress;
                _thisActivity.OnBackPressKeyEvent += onWelcomeFragmentBackpress;
            }
        }

        private void onWelcomeFragmentBackpress(object sender, string e)
        {
            // Finish is sent to the UI thread, so the handler works from whichever thread raises
            // the event.
            _thisActivity.RunOnUiThread(() =>
            {
                _thisActivity.Finish();
            });
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Removing a handler that was never added has no effect, so this line also covers the
            // case where UserName was set.
            _thisActivity.OnBackPressKeyEvent -= onWelcomeFragmentBackpress;
        }

    }
}
