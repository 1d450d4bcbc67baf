/*
 * Shows an uploaded file's content in a full-screen dialog through a WebView, passing the
 * constructor's string to LoadData as HTML. Loading errors go to the view model of the
 * uploaded-files dialog that opened it. Closing the view resets the shared PDF-loaded flag.
 */
using Android.Support.V4.App;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Content;
using Android.Webkit;
using Dratador.Mobile.Droid.Utility;
using Java.Lang;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    public class VideoCallFileDocumentViewDialogFragment : DialogFragment
    {
        VideoCallUploadedFilesViewingDialogFragment _videoCallUploadedFilesViewingDialogFragment;
        private string base64Content;
        /// <summary>
        /// There is no parameterless constructor and no saved state, so the content and the parent
        /// reference exist only in the instance built here.
        /// </summary>
        public VideoCallFileDocumentViewDialogFragment(VideoCallUploadedFilesViewingDialogFragment videoCallUploadedFilesViewingDialogFragment, string base64Content)
        {
            _videoCallUploadedFilesViewingDialogFragment = videoCallUploadedFilesViewingDialogFragment;

            this.base64Content = base64Content;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.dialog_DialogViewResultFile, container, false);
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            SetStyle(DialogFragment.StyleNormal, Resource.Style.FullScreenDialogStyleVideoCall);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {

                WebView webView = view.FindViewById<WebView>(Resource.Id.webView);
                webView.Settings.JavaScriptEnabled = true;
                webView.SetWebViewClient(new HybridWebViewClient());
                // With null rather than "base64" as the encoding, the WebView reads the string as
                // percent-encoded text, and the charset in the MIME type sets UTF-8.
                webView.LoadData(base64Content, "text/html; charset=UTF-8", null);

            }
            catch (System.Exception ex)
            {
                // There is no null check here, unlike the assessment dialog, because the only
                // constructor assigns this reference.
                _videoCallUploadedFilesViewingDialogFragment.ViewModel.PostException(ex);
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clears the same shared flag that the assessment report dialog clears.
            Common.IsPdfDocumentLoaded = false;
        }

    }
}
