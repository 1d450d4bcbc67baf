using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Dratador.Mobile.Core.Contracts.Services;

namespace Dratador.Mobile.Droid.Services.Dialog
{
    /// <summary>
    /// The core's alerts as Android alert dialogs over the top activity, and its toasts as Android toasts.
    /// </summary>
    public class DialogService : IDialogService, IAlertToasterService
    {
        static Activity TopActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        /// <summary>Completes when the user closes the alert.</summary>
        public Task ShowAlertAsync(string message, string title, string buttonText)
            => Ask(message, title, string.IsNullOrWhiteSpace(buttonText) ? "OK" : buttonText, null);

        /// <summary>Completes with true when the user takes the positive button.</summary>
        public Task<bool> ShowConfirmAsync(string message, string title, string yesText, string noText)
            => Ask(message, title, yesText, noText);

        /// <summary>An alert dialog with a positive button (true) and, given its text, a negative one (false).</summary>
        static Task<bool> Ask(string message, string title, string yesText, string noText)
        {
            var answered = new TaskCompletionSource<bool>();
            var activity = TopActivity;
            activity.RunOnUiThread(() =>
            {
                var dialog = new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetCancelable(false)
                    .SetPositiveButton(yesText, (s, e) => answered.TrySetResult(true));
                if (noText != null)
                    dialog.SetNegativeButton(noText, (s, e) => answered.TrySetResult(false));
                dialog.Show();
            });
            return answered.Task;
        }

        public Task ShowToast(string message, string title)
        {
            var activity = TopActivity;
            var text = string.IsNullOrEmpty(title) ? message : title + "\n" + message;
            activity.RunOnUiThread(() => Toast.MakeText(activity, text, ToastLength.Long).Show());
            return Task.CompletedTask;
        }
    }
}
