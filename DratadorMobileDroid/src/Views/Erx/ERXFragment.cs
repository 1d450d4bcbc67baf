/*
 * Shows a web page from the view model's IFrameUrl inside a dialog fragment whose WebView has
 * JavaScript turned on. The page stays open until the user confirms an exit prompt from the cancel
 * button. Back presses and outside touches do not close it. HybridWebViewClient keeps link
 * navigation inside the same WebView by loading each requested URL itself.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.Erx
{
    public class ERXFragment : MvxDialogFragment<ERXViewModel>
    {
        /// <summary>
        /// Set from the host activity in OnViewCreated and used as the context for the exit
        /// confirmation alert.
        /// </summary>
        public MainActivity _thisActivity;
        private TextView ERXCancelBtn;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates with MvvmCross bindings against the ERXViewModel; the view from
            // base.OnCreateView is discarded.
            return this.BindingInflate(Resource.Layout.view_erx_details, null);
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // Set before the dialog is shown, so back presses and outside touches do nothing; the
            // "Yes" branch of the exit prompt is the path in this class that closes it.
            this.Cancelable = false;
            this.SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.erx_dialog);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = this.Activity as MainActivity;
            _thisActivity.SetCustomTitle("");

            ERXCancelBtn = view.FindViewById<TextView>(Resource.Id.cancelView);
            // Removing before adding keeps exactly one handler attached if OnViewCreated runs
            // again for the same view.
            ERXCancelBtn.Click -= ERXCancelBtn_Click;
            ERXCancelBtn.Click += ERXCancelBtn_Click;

            WebView webview = view.FindViewById<WebView>(Resource.Id.webview);

            webview.Settings.JavaScriptEnabled = true;

            webview.SetWebViewClient(new HybridWebViewClient());

            // IFrameUrl is read once here, so a later change to it in the view model does not
            // reload the page.
            webview.LoadUrl(ViewModel.IFrameUrl);
        }

        private void ERXCancelBtn_Click(object sender, System.EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);

            // The alert is created first and then configured directly, which is why its buttons
            // are set with SetButton/SetButton2 instead of the builder methods.
            AlertDialog alert = builder.Create();
            alert.SetTitle("Info");
            alert.SetCancelable(false);
            alert.SetCanceledOnTouchOutside(false);
            alert.SetMessage("Are you sure you want to exit from Erx screen?");
            alert.SetIcon(Resource.Drawable.ico_cascade_warning);
            // Closes the prompt first and then this dialog fragment, leaving the eRx page.
            alert.SetButton("Yes", (c, ev) =>
            {
                alert.Dismiss();
                this.Dismiss();
            });

            alert.SetButton2("No", (c, ev) =>
            {
                alert.Dismiss();
            });

            alert.Show();
        }

        public class HybridWebViewClient : WebViewClient
        {
            [System.Obsolete]
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // Loading the URL in the same view and returning true keeps clicked links inside
                // the WebView.
                view.LoadUrl(url);
                return true;
            }

            [System.Obsolete]
            public override void OnReceivedError(WebView view, [Android.Runtime.GeneratedEnum] ClientError errorCode, string description, string failingUrl)
            {
                base.OnReceivedError(view, errorCode, description, failingUrl);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }
        }
    }
}
