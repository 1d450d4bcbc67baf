/*
 * Shows an assessment report, held as an HTML string, in a full-screen dialog through a WebView.
 * The text arrives through the constructor and survives recreation through the saved-state bundle
 * under the key "AssesmentReportText". OnCreate restores it only while the field is still null,
 * which is the case when Android rebuilds the fragment with the parameterless constructor. Loading
 * errors go to the patient-info dialog's view model.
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
    public class VideoCallAssessmentReportDialogFragment : DialogFragment
    {
        private string AssesmentReportText;

        VideoCallPatientInfoDialogFragement videoCallPatientInfoDialogFragement;
        /// <summary>
        /// Android calls this constructor when it recreates the fragment, so the patient-info
        /// reference is null and load errors are silently dropped by the null-conditional call.
        /// </summary>
        public VideoCallAssessmentReportDialogFragment()
        {
        }
        public VideoCallAssessmentReportDialogFragment(VideoCallPatientInfoDialogFragement _videoCallPatientInfoDialogFragement, string _assesmentReportText)
        {
            AssesmentReportText = _assesmentReportText;
            videoCallPatientInfoDialogFragement = _videoCallPatientInfoDialogFragement;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null && AssesmentReportText == null)
                AssesmentReportText = savedInstanceState.GetString("AssesmentReportText");
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("AssesmentReportText", AssesmentReportText);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.dialog_AssessmentReport, container, false);
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // OnAttach runs before OnCreate, so the full-screen style is in place before the
            // dialog is built.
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
                // The base URL is null, so the HTML has no origin for resolving relative links,
                // and it is read as UTF-8.
                webView.LoadDataWithBaseURL(null, AssesmentReportText, "text/html", "utf-8", null);
            }
            catch (System.Exception ex)
            {
                videoCallPatientInfoDialogFragement?.ViewModel.PostException(ex);
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Tearing down the view resets the shared PDF-loaded flag in Common.
            Common.IsPdfDocumentLoaded = false;
        }
    }
}
