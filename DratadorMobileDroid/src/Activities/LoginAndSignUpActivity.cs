using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Firebase.RemoteConfig;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.CustomControls;

namespace Dratador.Mobile.Droid.Activities
{
    /// <summary>
    /// Sign in with user id and password, or sign up a new member (name, phone, e-mail); the update check runs as on the PIN screen.
    /// </summary>
    [Activity(Label = "Login", Theme = "@style/AppTheme.Splash", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait,
        Name = "dratador.mobile.droid.activities.LoginAndSignUpActivity")]
    public class LoginAndSignUpActivity : MvxAppCompatActivity<LoginViewModel>
    {
        View _loginLayout, _signUpLayout;
        System.IDisposable _modeChanged;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Login);

            Firebase.FirebaseApp.InitializeApp(this);
            var remoteConfig = FirebaseRemoteConfig.Instance;
            remoteConfig.SetConfigSettings(new FirebaseRemoteConfigSettings.Builder().Build());
            remoteConfig.SetDefaults(Resource.Xml.shredpref_fileproviderpaths);
            remoteConfig.Fetch(0).AddOnCompleteListener(new RemoteConfigFetchCompleteListener(remoteConfig, this, null, null, 1));

            _loginLayout = FindViewById<View>(Resource.Id.relativelayoutlogin);
            _signUpLayout = FindViewById<View>(Resource.Id.relativelayoutSignUp);
            Bind(Resource.Id.loginUserId, text => ViewModel.Username = text);
            Bind(Resource.Id.loginPassword, text => ViewModel.Password = text);
            Bind(Resource.Id.userfirstName, text => ViewModel.FirstName = text);
            Bind(Resource.Id.userLastName, text => ViewModel.LastName = text);
            Bind(Resource.Id.userPhoneNumber, text => ViewModel.PhoneNumber = text);
            Bind(Resource.Id.userEmailId, text => ViewModel.EmailID = text);
            FindViewById<View>(Resource.Id.viewlogin).Click += (s, e) => ViewModel.IsLoginOrSignUp = false;
            FindViewById<View>(Resource.Id.viewsignUp).Click += (s, e) => ViewModel.IsLoginOrSignUp = true;
            FindViewById<View>(Resource.Id.submit_login).Click += (s, e) => ViewModel.LoginCommand.Execute();
            _modeChanged = ViewModel.WeakSubscribe(() => ViewModel.IsLoginOrSignUp, (s, e) => RunOnUiThread(ShowMode));
            ShowMode();
        }

        void Bind(int editTextId, System.Action<string> set)
        {
            var editText = FindViewById<EditText>(editTextId);
            editText.TextChanged += (s, e) => set(editText.Text);
        }

        void ShowMode()
        {
            _loginLayout.Visibility = ViewModel.IsLoginOrSignUp ? ViewStates.Gone : ViewStates.Visible;
            _signUpLayout.Visibility = ViewModel.IsLoginOrSignUp ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
