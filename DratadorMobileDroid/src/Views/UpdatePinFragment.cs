/*
 * Drives a four-box PIN entry screen bound to UpdatePinViewModel, moving focus from box to box as
 * the view model's Code1 to Code4 values change. OnViewCreated finds the boxes and hides the
 * activity's menus and episode filter. OnResume attaches key handlers and weak subscriptions,
 * disposing earlier subscriptions first so each resume leaves one per property. A Delete key asks
 * the view model to clear the PIN, and a change to Code4 hides the keyboard. After a successful
 * update, pausing pops the back stack and finishes the activity, and OnDestroyView restores the
 * menus and drops the subscriptions.
 */
using Android.Content;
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
    [Register("dratador.mobile.droid.views.UpdatePinFragment")]
    public class UpdatePinFragment : MvxFragment<UpdatePinViewModel>
    {
        private EditText UpdatePinCode1;
        private EditText UpdatePinCode2;
        private EditText UpdatePinCode3;
        private EditText UpdatePinCode4;
        /// <summary>
        /// Tokens for the weak property subscriptions made in OnResume; disposing one stops its
        /// callback.
        /// </summary>
        private IDisposable _pinCode1Changed;
        private IDisposable _pinCode2Changed;
        private IDisposable _pinCode3Changed;
        private IDisposable _pinCode4Changed;
        public MainActivity _thisActivity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_updatepin, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            (this.Activity as MainActivity).SetCustomTitle("Change Pin");

            _thisActivity = this.Activity as MainActivity;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;

            UpdatePinCode1 = view.FindViewById<EditText>(Resource.Id.UpdatePinCode1);
            UpdatePinCode2 = view.FindViewById<EditText>(Resource.Id.UpdatePinCode2);
            UpdatePinCode3 = view.FindViewById<EditText>(Resource.Id.UpdatePinCode3);
            UpdatePinCode4 = view.FindViewById<EditText>(Resource.Id.UpdatePinCode4);
            Button UpdatePinHelpButton = view.FindViewById<Button>(Resource.Id.UpdatePinHelpButton);



            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;

        }

        public override void OnResume()
        {
            base.OnResume();

            // Focus starts in the first box on every resume.
            UpdatePinCode1.RequestFocus();

            // Each remove-then-add pair keeps a single KeyPress handler per box across repeated
            // resumes.
            UpdatePinCode1.KeyPress -= UpdatePin_KeyPress;
            UpdatePinCode1.KeyPress += UpdatePin_KeyPress;

            UpdatePinCode2.KeyPress -= UpdatePin_KeyPress;
            UpdatePinCode2.KeyPress += UpdatePin_KeyPress;

            UpdatePinCode3.KeyPress -= UpdatePin_KeyPress;
            UpdatePinCode3.KeyPress += UpdatePin_KeyPress;

            UpdatePinCode4.KeyPress -= UpdatePin_KeyPress;
            UpdatePinCode4.KeyPress += UpdatePin_KeyPress;

            _pinCode1Changed?.Dispose();
            // Code1 decides focus both on entry and on reset. With ClearOnInvalidPIN false, a
            // value moves focus to box 2 and a cleared value returns it to box 1. With
            // ClearOnInvalidPIN true, focus goes to box 1 whatever the value.
            _pinCode1Changed = ViewModel.WeakSubscribe(() => ViewModel.Code1, (sender, eventArgs) =>
            {
                if (ViewModel.ClearOnInvalidPIN == false)
                {
                    if (ViewModel.Code1.HasValue)
                    {
                        this.UpdatePinCode2.RequestFocus();
                    }
                    else
                    {
                        this.UpdatePinCode1.RequestFocus();
                    }
                }
                else
                {
                    this.UpdatePinCode1.RequestFocus();
                }
            });

            _pinCode2Changed?.Dispose();
            // Any change to Code2 while ClearOnInvalidPIN is false, whether the value was set or
            // cleared, moves focus to box 3; during an invalid-PIN clear this callback does
            // nothing.
            _pinCode2Changed = ViewModel.WeakSubscribe(() => ViewModel.Code2, (sender, eventArgs) =>
            {
                if (ViewModel.ClearOnInvalidPIN == false)
                {
                    this.UpdatePinCode3.RequestFocus();
                }
            });

            _pinCode3Changed?.Dispose();
            // Same rule as Code2, advancing focus to box 4.
            _pinCode3Changed = ViewModel.WeakSubscribe(() => ViewModel.Code3, (sender, eventArgs) =>
            {
                if (ViewModel.ClearOnInvalidPIN == false)
                {
                    this.UpdatePinCode4.RequestFocus();
                }
            });

            _pinCode4Changed?.Dispose();
            // Fires on every Code4 change, including a clear, and hides the keyboard without
            // checking ClearOnInvalidPIN.
            _pinCode4Changed = ViewModel.WeakSubscribe(() => ViewModel.Code4, (sender, eventArgs) =>
            {
                DismissKeyboard();
            });
        }

        private void UpdatePin_KeyPress(object sender, View.KeyEventArgs e)
        {
            // A Delete press in any box calls ClearPIN, whatever that box holds.
            if (e.KeyCode == Keycode.Del)
            {
                ViewModel.ClearPIN();
            }

            // Leaving Handled false lets the EditText still process the key itself.
            e.Handled = false;
        }

        private void DismissKeyboard()
        {
            //
            // Dismiss keyboard if it is showing
            //
            var view = Activity.CurrentFocus;
            // With no focused view there is no window token to give the input method manager, so
            // nothing is hidden.
            if (view != null)
            {
                InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }


        public override void OnPause()
        {
            base.OnPause();

            // After a successful PIN change, pausing clears the back stack and closes the
            // activity. PopBackStack is asynchronous, so BackStackEntryCount stays fixed during
            // the loop, and each inclusive pop removes that entry and all entries above it.
            if (ViewModel.IsPinUpdatedSuccessfully)
            {
                var fragmentManager = this.Activity.SupportFragmentManager;

                for (int i = 0; i < this.Activity.SupportFragmentManager.BackStackEntryCount; i++)
                {
                    var backStackItemId = this.Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;

                    fragmentManager.PopBackStack(backStackItemId,
                                         FragmentManager.PopBackStackInclusive);
                }

                this.Activity.Finish();

                // Reset so that another pause of this instance does not repeat the teardown.
                ViewModel.IsPinUpdatedSuccessfully = false;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
           
            // Disposing here stops the focus callbacks once the EditText fields belong to a
            // destroyed view; OnResume creates new subscriptions.
            _pinCode1Changed?.Dispose();
            _pinCode2Changed?.Dispose();
            _pinCode3Changed?.Dispose();
            _pinCode4Changed?.Dispose();
        }
    }
}
