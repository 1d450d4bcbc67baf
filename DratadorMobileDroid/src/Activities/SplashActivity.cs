using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Dratador.Mobile.Droid.Activities
{
    /// <summary>
    /// The launcher: shows the splash screen while Setup starts the core App, which then opens its start screen.
    /// </summary>
    [Activity(Label = "Dratador", MainLauncher = true, NoHistory = true, Theme = "@style/AppTheme.Splash", ScreenOrientation = ScreenOrientation.Portrait,
        Name = "dratador.mobile.droid.activities.SplashActivity")]
    public class SplashActivity : Activity
    {
        static Setup _setup;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SplashScreen);
            if (_setup == null)
            {
                _setup = new Setup();
                _setup.Initialize();
            }
            await _setup.StartAsync();
        }
    }
}
