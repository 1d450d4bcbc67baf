using System;
using System.IO;
using Android.OS;
using Android.Views;
using Android.Widget;
using Syncfusion.SfPdfViewer.Android;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// Shows a PDF given as base64 text, full screen, with its file name as title.
    /// </summary>
    public class PdfFragment : DialogFragment
    {
        readonly string _fileName;
        readonly string _base64;
        SfPdfViewer _pdfViewer;

        public PdfFragment(string fileName, string base64)
        {
            _fileName = fileName;
            _base64 = base64;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PdfView, container, false);
            var title = view.FindViewById<TextView>(Resource.Id.pdfTitle);
            if (title != null)
                title.Text = _fileName;
            var close = view.FindViewById<View>(Resource.Id.dialogClose);
            if (close != null)
                close.Click += (s, e) => Dismiss();
            _pdfViewer = view.FindViewById<SfPdfViewer>(Resource.Id.pdfviewercontrol);
            if (_pdfViewer != null && !string.IsNullOrEmpty(_base64))
            {
                _pdfViewer.LoadDocument(new MemoryStream(Convert.FromBase64String(_base64)));
                Common.IsPdfDocumentLoaded = true;
            }
            return view;
        }

        public override void OnDestroyView()
        {
            _pdfViewer?.Unload();
            Common.IsPdfDocumentLoaded = false;
            base.OnDestroyView();
        }
    }
}
