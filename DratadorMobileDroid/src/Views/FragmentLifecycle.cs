using Android.Content;
using Android.Widget;
using Android.OS;
using Android.App;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    public interface FragmentLifecycle
    {
        void OnPauseFragment(MainActivity activity);
        void OnResumeFragment(MainActivity activity);
    }
}
