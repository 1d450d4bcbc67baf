using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// Flags and values the screens share while the app runs.
    /// </summary>
    public static class Common
    {
        public const string BundleId = "dratador.mobile.droid.fileprovider";

        public static bool IsPdfDocumentLoaded;
        public static bool IsBackStackEventSelected;
        public static bool SaveProfileHistoryBtnSelected;
        public static bool IsVideoCallFromTelemedicine;
        public static bool IsDialogFrgamentLoaded;
        public static bool IsVirtualVisitStatusDialogFrgamentLoaded;
        public static bool IsSearchedProperty;
        public static bool IsRecordPastAppointmentClick;
        public static bool IsBackPressedFromPatientAppointmentSummary;
        public static bool IsQuickAppointmentTMHeaderText;
        public static double LocationLatitude;
        public static double LocationLongitude;

        /// <summary>MediaRecorder.Pause and Resume exist from Android 7.0 (N) on.</summary>
        public static bool IsVersionSupportedForPauseRecording => Build.VERSION.SdkInt >= BuildVersionCodes.N;

        /// <summary>An update the user must take: the only way on is the store.</summary>
        public static void ShowForceUpdateAlert(Activity activity, string message, string storeUrl)
        {
            activity?.RunOnUiThread(() => new AlertDialog.Builder(activity)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton("Update", (s, e) => OpenStore(activity, storeUrl))
                .Show());
        }

        /// <summary>An update the user may take now or later.</summary>
        public static void ShowUpdateAlert(Activity activity, string message, string storeUrl)
        {
            activity?.RunOnUiThread(() => new AlertDialog.Builder(activity)
                .SetMessage(message)
                .SetPositiveButton("Update", (s, e) => OpenStore(activity, storeUrl))
                .SetNegativeButton("Remind me later", (s, e) => Dratador.Mobile.Core.Utility.Constants.IsRemindMeLater = true)
                .Show());
        }

        static void OpenStore(Activity activity, string storeUrl)
        {
            if (!string.IsNullOrEmpty(storeUrl))
                activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(storeUrl)));
        }
    }
}
