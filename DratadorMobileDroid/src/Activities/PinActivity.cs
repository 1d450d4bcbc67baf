using Android.Graphics;
using Android.App;
using Android.OS;
using Android.Runtime;
using System;
using System.Threading.Tasks;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Utility;
using Android.Text;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using Android.Support.V4.Widget;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Dratador.Mobile.Droid.Views;
using Android.Hardware.Fingerprints;
using Android.Support.V7.App;
using Dratador.Mobile.Droid.CustomControls;
using Firebase.RemoteConfig;
using Android.Gms.Tasks;

namespace Dratador.Mobile.Droid.Activities
{
    [Activity(Label = "PIN Activity", Theme = "@style/AppTheme.Splash", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, Name = "dratador.mobile.droid.activities.PinActivity")]
    public class PinActivity : MvxAppCompatActivity<PinEntryViewModel>
    {

        #region Private Variables

        IDisposable _pinCode1Changed;
        IDisposable _pinCode2Changed;
        IDisposable _pinCode3Changed;
        IDisposable _pinCode4Changed;

        private EditText editText1;
        private EditText editText2;
        private EditText editText3;
        private EditText editText4;

        private TextView invalid_pin;

        private static PinActivity instance;
        TextView pin_entry_touch_face_id;

        FragmentManager fragmentManager;
        PinEntryTouchDialogFragment Pinentry_touch_Fragment;
        FingerprintManager fingerprintManager;
        Android.App.Fragment prev;

        Firebase.RemoteConfig.FirebaseRemoteConfig mRemoteConfig;
        FirebaseRemoteConfigSettings configSettings;
        int cacheExpiration;
        RemoteConfigFetchCompleteListener remoteFetchCompleteListener;
        #endregion


        #region Defaults

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_pin);
                Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                instance = this;


                Firebase.FirebaseApp.InitializeApp(this);
                mRemoteConfig = FirebaseRemoteConfig.Instance;
                configSettings = new FirebaseRemoteConfigSettings.Builder().Build();
                mRemoteConfig.SetConfigSettings(configSettings);
                mRemoteConfig.SetDefaults(Resource.Xml.shredpref_fileproviderpaths);
                remoteFetchCompleteListener = new RemoteConfigFetchCompleteListener(mRemoteConfig, null, this, null, 2);
                mRemoteConfig.Fetch(cacheExpiration).AddOnCompleteListener(remoteFetchCompleteListener);

                AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
                TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
                DisplayCrashReport();

                pin_entry_touch_face_id = FindViewById<TextView>(Resource.Id.pin_entry_touch_face_id);

                if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.M)
                {
                    fingerprintManager = (FingerprintManager)ApplicationContext.GetSystemService("fingerprint");
                    if (fingerprintManager != null)
                    {
                        if (!fingerprintManager.IsHardwareDetected)
                        {
                            pin_entry_touch_face_id.Visibility = ViewStates.Gone;
                        }
                        else if (!fingerprintManager.HasEnrolledFingerprints)
                        {
                            pin_entry_touch_face_id.Visibility = ViewStates.Gone;
                        }
                        else if (ViewModel.Message.Trim().ToLower() != "enter pin")
                        {
                            pin_entry_touch_face_id.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            pin_entry_touch_face_id.Visibility = ViewStates.Visible;
                            if (UserAccount.TouchAuth)
                            {
                                TouchAuthentication();
                            }
                        }
                    }
                }
                pin_entry_touch_face_id.Click -= Use_touch_id_Click;
                pin_entry_touch_face_id.Click += Use_touch_id_Click;

                ImageView logo = FindViewById<ImageView>(Resource.Id.piv_viewLogo);
                logo.Elevation = 20f;

                invalid_pin = FindViewById<TextView>(Resource.Id.invalid_pin);
                Typeface tf = Typeface.CreateFromAsset(this.Assets, "Quicksand-Medium.ttf");
                invalid_pin.SetTypeface(tf, TypefaceStyle.Normal);

                TextView wrong_pin = FindViewById<TextView>(Resource.Id.wrong_pin);
                Typeface tc = Typeface.CreateFromAsset(this.Assets, "Quicksand-Medium.ttf");
                wrong_pin.SetTypeface(tc, TypefaceStyle.Normal);

                Typeface td = Typeface.CreateFromAsset(this.Assets, "Quicksand-Medium.ttf");
                pin_entry_touch_face_id.SetTypeface(td, TypefaceStyle.Normal);

                wrong_pin.PaintFlags = PaintFlags.UnderlineText;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void Use_touch_id_Click(object sender, EventArgs e)
        {
            UserAccount.TouchAuth = true;
            TouchAuthentication();
        }

        private void TouchAuthentication()
        {
            fragmentManager = FragmentManager;
            Pinentry_touch_Fragment = new PinEntryTouchDialogFragment(ViewModel, this);
            Pinentry_touch_Fragment.Show(fragmentManager, "touch_id_tag");
        }
        protected override void OnResume()
        {
            try
            {
                base.OnResume();

                editText1 = FindViewById<EditText>(Resource.Id.pev_pin1);
                editText2 = FindViewById<EditText>(Resource.Id.pev_pin2);
                editText3 = FindViewById<EditText>(Resource.Id.pev_pin3);
                editText4 = FindViewById<EditText>(Resource.Id.pev_pin4);

                ViewModel.ClearPIN();

                editText1.RequestFocus();
                editText1.KeyPress -= EditTextt_KeyPress; 
                editText1.KeyPress += EditTextt_KeyPress;

                editText2.KeyPress -= EditTextt_KeyPress; 
                editText2.KeyPress += EditTextt_KeyPress;

                editText3.KeyPress -= EditTextt_KeyPress;
                editText3.KeyPress += EditTextt_KeyPress;

                editText4.KeyPress -= EditTextt_KeyPress;
                editText4.KeyPress += EditTextt_KeyPress;

                _pinCode1Changed = ViewModel.WeakSubscribe(
                () => ViewModel.Code1,
                (sender, eventArgs) =>
                {
                    if (!ViewModel.ClearOnInvalidPIN)
                    {
                        if (ViewModel.Code1 == null)
                        {
                            editText1.RequestFocus();
                        }
                        else
                        {
                            editText2.RequestFocus();
                        }
                    }
                    else
                    {
                        editText1.RequestFocus();
                    }
                });

                _pinCode2Changed = ViewModel.WeakSubscribe(
                () => ViewModel.Code2,
                (sender, eventArgs) =>
                {
                    if (!ViewModel.ClearOnInvalidPIN)
                    {
                        editText3.RequestFocus();
                    }
                });

                _pinCode3Changed = ViewModel.WeakSubscribe(
                () => ViewModel.Code3,
                (sender, eventArgs) =>
                {
                    if (!ViewModel.ClearOnInvalidPIN)
                    {
                        editText4.RequestFocus();
                    }
                });

                _pinCode4Changed?.Dispose();
                _pinCode4Changed = ViewModel.WeakSubscribe(
                () => ViewModel.Code4,
                (sender, eventArgs) =>
                {
                    DismissKeyboard();
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void EditTextt_KeyPress(object sender, View.KeyEventArgs e)
        {
            if (e.KeyCode == Keycode.Del)
            {
                ViewModel.ClearPIN();
            }
            e.Handled = false;         
        }

        void SetTextFocus(EditText editText)
        {
            editText1.RequestFocus();
        }

        protected override void OnPause()
        {
            try
            {
                base.OnPause();
                _pinCode1Changed?.Dispose();
                _pinCode2Changed?.Dispose();
                _pinCode3Changed?.Dispose();
                editText1.KeyPress -= EditTextt_KeyPress;
                editText2.KeyPress -= EditTextt_KeyPress;
                editText3.KeyPress -= EditTextt_KeyPress;
                editText4.KeyPress -= EditTextt_KeyPress;

                if (ViewModel.isDifferentUserLogin == true)
                {
                    ViewModel.isDifferentUserLogin = false;
                    Finish();
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public void DismissKeyboard()
        {
            View view = CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

        #endregion


        #region Exception Handling

        static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            LogUnhandledException(new Exception("TaskSchedulerOnUnobservedTaskException",
                unobservedTaskExceptionEventArgs.Exception));
        }

        static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            LogUnhandledException(new Exception("CurrentDomainOnUnhandledException",
                unhandledExceptionEventArgs.ExceptionObject as Exception));
        }

        internal static void LogUnhandledException(Exception exception)
        {
            try
            {
                var errorFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Fatal.log");

                var errorMessage = string.Format("Time: {0}\r\nError: Unhandled Exception\r\n{1}",
                    DateTime.Now, exception);
                System.IO.File.WriteAllText(errorFilePath, errorMessage);

                instance.ViewModel.PostException(exception);
            }
            catch
            {
                // just suppress any error logging exceptions
            }
        }

        private void DisplayCrashReport()
        {
            var errorFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Fatal.log");

            if (!System.IO.File.Exists(errorFilePath))
            {
                return;
            }

            var errorText = System.IO.File.ReadAllText(errorFilePath);
            ViewModel.PostException(new Exception(errorText));
            System.IO.File.Delete(errorFilePath);
        }


        #endregion

    }
}
