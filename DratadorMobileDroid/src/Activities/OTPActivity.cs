using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Droid.Activities
{
    /// <summary>
    /// Confirms a sign-up with the four-digit code sent to the member's phone; the code can be sent again.
    /// </summary>
    [Activity(Label = "OTP", Theme = "@style/AppTheme.Splash", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait,
        Name = "dratador.mobile.droid.activities.OTPActivity")]
    public class OTPActivity : MvxAppCompatActivity<UserOTPViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.UserOTPView);
            BindDigit(Resource.Id.pincode1, digit => ViewModel.Code1 = digit);
            BindDigit(Resource.Id.pincode2, digit => ViewModel.Code2 = digit);
            BindDigit(Resource.Id.pincode3, digit => ViewModel.Code3 = digit);
            BindDigit(Resource.Id.pincode4, digit => ViewModel.Code4 = digit);
            FindViewById<TextView>(Resource.Id.otptextHeader).Text = ViewModel.Message;
            FindViewById<View>(Resource.Id.submit_pin).Click += async (s, e) => await ViewModel.SubmitWithOTPDetails();
            FindViewById<View>(Resource.Id.otp_timer).Click += async (s, e) => await ViewModel.ResendOtp();
        }

        public override async void OnBackPressed()
        {
            await ViewModel.NavigateBacktoLoginViewModel();
        }

        void BindDigit(int editTextId, Action<int?> set)
        {
            var editText = FindViewById<EditText>(editTextId);
            editText.TextChanged += (s, e) => set(int.TryParse(editText.Text, out var digit) ? digit : (int?)null);
        }
    }
}
