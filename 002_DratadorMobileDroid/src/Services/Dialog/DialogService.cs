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
        {
            var closed = new TaskCompletionSource<bool>();
            var activity = TopActivity;
            activity.RunOnUiThread(() => new AlertDialog.Builder(activity)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton(string.IsNullOrWhiteSpace(buttonText) ? "OK" : buttonText, (s, e) => closed.TrySetResult(true))
                .Show());
            return closed.Task;
        }

        /// <summary>Completes with true when the user takes the positive button.</summary>
        public Task<bool> ShowConfirmAsync(string message, string title, string yesText, string noText)
        {
            var answered = new TaskCompletionSource<bool>();
            var activity = TopActivity;
            activity.RunOnUiThread(() => new AlertDialog.Builder(activity)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton(yesText, (s, e) => answered.TrySetResult(true))
                .SetNegativeButton(noText, (s, e) => answered.TrySetResult(false))
                .Show());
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
