using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using System;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Android.Preferences;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.CustomControls;
using static Android.Views.View;
using Android.Util;
using Android.Views;
using Android.Content.Res;
using Android.Graphics;
using MvvmCross.Base;

namespace Dratador.Mobile.Droid.Activities
{
    [Activity(Label = "RegisterActivity", Theme = "@style/MyTheme.Base", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Name = "dratador.mobile.droid.activities.RegisterActivity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class RegisterActivity : MvxAppCompatActivity<RegisterViewModel>
    {
        public EventHandler<string> OnBackPressKeyEvent;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MyRegisterView);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.backtoolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.Hide();

            Task.Run(async () =>
            {
                await ViewModel.showStartUpPage();
            });
        }

        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frame_container);

            if (OnBackPressKeyEvent != null)
            {
                OnBackPressKeyEvent.Invoke(this, "BackPressKeyEvent");
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.Finish();
        }

    }
}
