/*
 * Shows an episode document as a PDF. The view model's base64 content is decoded, written into the
 * transcription folder under the document's file name, and loaded into the SfPdfViewer. OnResume
 * subscribes once, through a weak subscription, to EpisodeDocument changes so that every change
 * rebinds the view; OnDestroy disposes that subscription. When the document, its file name or its
 * content is missing, or the name resolves outside the folder, the "no records" text is shown
 * instead.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Syncfusion.SfPdfViewer.Android;
using System;
using System.IO;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientPastAppointmentViewingReportFragment")]
    public class PatientPastAppointmentViewingReportFragment : MvxFragment<PatientPastAppointmentViewingReportViewModel>
    {
        /// <summary>
        /// Subscription token, kept so that OnResume subscribes only once and OnDestroy can dispose
        /// it.
        /// </summary>
        private IDisposable _patientpastappointemnt;
        private TextView pdfTitle;
        private SfPdfViewer pdfViewer;
        private TextView NoRecordsFoundText;
        MainActivity _thisActivity;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.layout_pdfviewer, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (this.Activity as MainActivity).SetCustomTitle("Report");
            _thisActivity = this.Activity as MainActivity;
            pdfTitle = view.FindViewById<TextView>(Resource.Id.txt_pdftitlename);
            pdfViewer = this.View.FindViewById<SfPdfViewer>(Resource.Id.sf_reportViewer);
            NoRecordsFoundText = this.View.FindViewById<TextView>(Resource.Id.txtNoRecordsFound);
            // Shown while this view exists; OnDestroy hides it.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();

            // The null check stops repeated resumes from adding duplicate subscriptions.
            if (_patientpastappointemnt == null)
            {
                _patientpastappointemnt = ViewModel.WeakSubscribe(() => ViewModel.EpisodeDocument, (sender, eventArgs) =>
                {
                    BindPastAppointmentReport();
                });
            }
            // Binds right away as well, since the subscription only reacts to later changes of
            // EpisodeDocument.
            BindPastAppointmentReport();
        }

        private void BindPastAppointmentReport()
        {
            // The PDF is loaded only if the document, its file name and its base64 content are all
            // present.
            if (ViewModel.EpisodeDocument != null && !string.IsNullOrEmpty(ViewModel.EpisodeDocument.PhysicalFileName) && !string.IsNullOrEmpty(ViewModel.EpisodeDocument.Base64Content))
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                BindPdfView(ViewModel.EpisodeDocument.PhysicalFileName, ViewModel.EpisodeDocument.Base64Content);
            }
            else
            {
                Activity.RunOnUiThread(() =>
                {
                    NoRecordsFoundText.Visibility = ViewStates.Visible;
                });
            }
        }

        private void BindPdfView(string _physicalFileName, string _fileContent)
        {
            ///Convert from Base64 string
            var bytes = Convert.FromBase64String(_fileContent);
            var folder = FileAccessHelper.GetTranscriptionFolderPath();
            var path = Path.Combine(folder, _physicalFileName);
            // A name such as "../x.pdf" or an absolute path resolves outside the folder; in that
            // case the "no records" text is shown and nothing is written.
            if (!IsInsideFolder(folder, path))
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
                return;
            }
            // An existing file with the same name is replaced.
            if (File.Exists(path))
                File.Delete(path);
            File.WriteAllBytes(path, bytes);
            ///Load the file
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                pdfViewer.LoadDocument(stream);
            }
            pdfTitle.Text = _physicalFileName;
        }

        /// <summary>
        /// Both paths are made absolute before comparing. A separator is appended to the base so
        /// that a sibling such as "/a/reports2" does not match "/a/reports". An empty folder means
        /// the current directory, and the comparison is ordinal, so case-sensitive.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // NoRecordsFoundText and _thisActivity are set in OnViewCreated, so this cleanup
            // relies on that method having run.
            _patientpastappointemnt?.Dispose();
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
    }
}
