/*
 * Shows the change-password screen bound to UpdatePasswordViewModel, placed in the main activity's
 * content frame and added to the back stack. While its view exists, it hides the activity's bottom
 * patient menu, radial menu and episode filter; OnDestroyView makes the two menus visible again. A
 * help button toggles a group of password-rule texts. When the view model reports a logout,
 * pausing the fragment pops the back stack and finishes the activity.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using System;
using Android.Views.InputMethods;
using Android.Support.V4.App;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, AddToBackStack = true)]
    [Register("dratador.mobile.droid.views.UpdatePasswordFragment")]
    public class UpdatePasswordFragment : MvxFragment<UpdatePasswordViewModel>
    {
        TextView PasswordHeaderText, PasswordMaxDigitText, PasswordCapitalLetterText, PasswordDigitText, PasswordSpecialCharText;
        LinearLayout PasswordMainLinearLayout;
        public MainActivity _thisActivity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // BindingInflate sets up the MvvmCross binding context so the layout's bindings attach
            // to the view model; the null parent means the view is not attached to container here.
            return this.BindingInflate(Resource.Layout.fragment_updatepassword, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            (this.Activity as MainActivity).SetCustomTitle("Change Password");

            // Kept in a field because OnDestroyView needs the activity to restore the menus after
            // this view is gone.
            _thisActivity = this.Activity as MainActivity;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;

            Button PasswordHelpButton = view.FindViewById<Button>(Resource.Id.PasswordHelpButton);
            PasswordHeaderText = view.FindViewById<TextView>(Resource.Id.PasswordHeaderText);
            PasswordMaxDigitText = view.FindViewById<TextView>(Resource.Id.PasswordMaxDigitText);
            PasswordCapitalLetterText = view.FindViewById<TextView>(Resource.Id.PasswordCapitalLetterText);
            PasswordDigitText = view.FindViewById<TextView>(Resource.Id.PasswordDigitText);
            PasswordSpecialCharText = view.FindViewById<TextView>(Resource.Id.PasswordSpecialCharText);
            PasswordMainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.PasswordMainLinearLayout);
            // Removing the handler before adding it keeps at most one copy of it on this button.
            PasswordHelpButton.Click -= PasswordHelpBtn_Click;
            PasswordHelpButton.Click += PasswordHelpBtn_Click;

            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
        private void PasswordHelpBtn_Click(object sender, EventArgs e)
        {
            // Only the header's visibility decides the branch, and all six views are set together;
            // a header that is Invisible rather than Gone takes the else branch, so everything
            // becomes Gone.
            if (PasswordHeaderText.Visibility == ViewStates.Gone)
            {
                PasswordHeaderText.Visibility = ViewStates.Visible;
                PasswordMaxDigitText.Visibility = ViewStates.Visible;
                PasswordCapitalLetterText.Visibility = ViewStates.Visible;
                PasswordDigitText.Visibility = ViewStates.Visible;
                PasswordSpecialCharText.Visibility = ViewStates.Visible;
                PasswordMainLinearLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                PasswordHeaderText.Visibility = ViewStates.Gone;
                PasswordMaxDigitText.Visibility = ViewStates.Gone;
                PasswordCapitalLetterText.Visibility = ViewStates.Gone;
                PasswordDigitText.Visibility = ViewStates.Gone;
                PasswordSpecialCharText.Visibility = ViewStates.Gone;
                PasswordMainLinearLayout.Visibility = ViewStates.Gone;
            }
        }

      
        public override void OnPause()
        {
            base.OnPause();

            // Runs only when the view model has flagged a logout; otherwise pausing leaves
            // navigation alone.
            if (ViewModel.IsLogOutSelected)
            {
                var fragmentManager = this.Activity.SupportFragmentManager;

                // PopBackStack is asynchronous, so BackStackEntryCount does not change inside the
                // loop; each entry's id is popped inclusively, which removes that entry and every
                // entry above it.
                for (int i = 0; i < this.Activity.SupportFragmentManager.BackStackEntryCount; i++)
                {
                    var backStackItemId = this.Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;

                    fragmentManager.PopBackStack(backStackItemId,
                                         FragmentManager.PopBackStackInclusive);
                }

                this.Activity.Finish();

                // Reset so that a later pause of this instance does not repeat the teardown.
                ViewModel.IsLogOutSelected = false;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Undoes the hiding done in OnViewCreated; the episode filter is not made visible
            // here.
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
        }
    }
}
