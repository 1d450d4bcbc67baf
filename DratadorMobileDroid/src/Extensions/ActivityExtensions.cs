using Android.App;
using Android.Widget;

namespace Dratador.Mobile.Droid.Extensions
{
    public static class ActivityExtensions
    {
        /// <summary>
        /// Shows the title in the host's toolbar title view, or as the activity title where there is none.
        /// </summary>
        public static void SetCustomTitle(this Activity activity, string title)
        {
            if (activity == null)
                return;
            var titleView = activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            if (titleView != null)
                titleView.Text = title;
            else
                activity.Title = title;
        }
    }
}
