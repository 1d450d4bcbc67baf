/*
 * Shows the view model's lab report documents in a list, one row per document, each with a button
 * that fetches that document's file and opens it in a PdfFragment or shows a "Report Not
 * Available" toast. OnViewCreated caches the host MainActivity, sets the title and shows its
 * episode filter. OnResume then looks up the list views, replaces the weak subscription on
 * PatientLabReportsList and binds, so each later reassignment of that property rebuilds the
 * adapter. The shared Common.IsPdfDocumentLoaded flag blocks a second fetch while one is pending;
 * the click path and OnDestroyView are what clear it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
using App = Android.App.Application;
using Res = Android.Resource;
using Android.Content;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Activities;
using System.Threading.Tasks;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientLabReportsFragment")]
    public class PatientLabReportsFragment : MvxFragment<PatientLabReportsViewModel>
    {
        /// <summary>
        /// Handle for the weak subscription to PatientLabReportsList; it is disposed before each
        /// resubscribe and on view destruction, so only one handler is live at a time.
        /// </summary>
        private IDisposable _PatientLabDocumentsList;
        private PatientLabDocumentsListCustomAdapter PatientLabDocumentListAdapter;
        private MainActivity _thisActivity;
        public ListView PatientLabDocumentList;
        private TextView NoRecordsFoundText;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate applies the layout's MvvmCross bindings; the null root leaves
            // attaching the view to the framework.
            return this.BindingInflate(Resource.Layout.dratador_mobile_fragment_patient_lab_reports, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The fragment requires a MainActivity host; with any other host this cast yields null
            // and the calls below throw.
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("Documents");
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Views are found through the activity, which works once this fragment's layout is in
            // the activity's hierarchy, as it is by OnResume.
            PatientLabDocumentList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientLabDocumentList);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.NoRecordsFoundText);

            // OnResume runs on every return to the screen, so the old subscription is dropped
            // first; otherwise each resume would add another handler and rebind several times per
            // change.
            _PatientLabDocumentsList?.Dispose();
            // This fires when the PatientLabReportsList property is raised as changed, not when
            // items are added to the same list instance.
            _PatientLabDocumentsList = ViewModel.WeakSubscribe(() => ViewModel.PatientLabReportsList,
                (sender, eventArgs) =>
                    {
                        this.BindPatientLabReportsList();
                    });

            // Binds at once as well, because the list may already be loaded before the
            // subscription exists.
            this.BindPatientLabReportsList();
        }

        private void BindPatientLabReportsList()
        {
            // A null or empty list both show the no-records text; a non-empty one gets a new
            // adapter that captures the current list reference.
            if (ViewModel.PatientLabReportsList != null && ViewModel.PatientLabReportsList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                PatientLabDocumentListAdapter = new PatientLabDocumentsListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, ViewModel);
                PatientLabDocumentList.Adapter = PatientLabDocumentListAdapter;
            }
            else
            {
                // Clearing the adapter removes rows left from an earlier non-empty list.
                PatientLabDocumentList.Adapter = null;
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Stops property changes from rebinding views that no longer belong to a live fragment
            // view.
            _PatientLabDocumentsList?.Dispose();

            NoRecordsFoundText.Visibility = ViewStates.Gone;
            // Reset so a PDF can be opened again on the next visit, even if a fetch was still
            // pending when the view went away.
            Common.IsPdfDocumentLoaded = false;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        public class PatientLabDocumentsListCustomAdapter : BaseAdapter
        {
            PatientLabReportsViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            public bool IsPdfLoaded { get; set; }
            private List<EpisodeDocument> patientLabReportsList;

            public PatientLabDocumentsListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext,
                PatientLabReportsViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                // The adapter keeps the list reference it was built with; a reassigned property is
                // picked up only because BindPatientLabReportsList builds a new adapter.
                patientLabReportsList = _viewModel.PatientLabReportsList;
            }

            public override int Count
            {
                get
                {
                    // A null list gives zero rows.
                    if (patientLabReportsList != null)
                        return Convert.ToInt32(patientLabReportsList.Count());
                    else
                        return 0;
                }
            }

            /// <summary>
            /// Row ids are simply positions, so they are not stable across list changes.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var patientLabReports = patientLabReportsList[position];

                // A fresh row is inflated on every call, so each row's button starts with no
                // handlers and only the handler below is attached.
                convertView = inflater.Inflate(Resource.Layout.dratador_mobile_row_items_patient_lab_documents, null);

                var FolderNameText = convertView.FindViewById<TextView>(Resource.Id.FolderNameText);
                var CategoryText = convertView.FindViewById<TextView>(Resource.Id.CategoryText);
                var FileNameText = convertView.FindViewById<TextView>(Resource.Id.FileNameText);
                var DescriptionText = convertView.FindViewById<TextView>(Resource.Id.DescriptionText);
                var DateText = convertView.FindViewById<TextView>(Resource.Id.DateText);
                var AddedByText = convertView.FindViewById<TextView>(Resource.Id.AddedByText);
                var ViewReports_Btn = convertView.FindViewById<Button>(Resource.Id.ViewReports_Btn);

                // Null or empty text shows "-NA-"; EpisodeDocumentFolder and DocumentType are
                // dereferenced directly and must be non-null.
                FolderNameText.Text = string.IsNullOrEmpty(patientLabReports.EpisodeDocumentFolder.Name) ? "-NA-" : patientLabReports.EpisodeDocumentFolder.Name;
                CategoryText.Text = string.IsNullOrEmpty(patientLabReports.DocumentType.Name) ? "-NA-" :patientLabReports.DocumentType.Name;
                FileNameText.Text = string.IsNullOrEmpty(patientLabReports.FileName) ? "-NA-" : patientLabReports.FileName;
                DescriptionText.Text = string.IsNullOrEmpty(patientLabReports.Description) ? "-NA-" : patientLabReports.Description;

                // The custom format gives two-digit month and day and a four-digit year; "/" is
                // replaced by the current culture's date separator.
                DateText.Text = patientLabReports.CreatedDate.ToString("MM/dd/yyyy");
                AddedByText.Text = string.IsNullOrEmpty(patientLabReports.CreatedByMember) ? "-NA-" : patientLabReports.CreatedByMember;

                ViewReports_Btn.Click -= (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, patientLabReports.PhysicalFileName);
                // The lambda captures this row's PhysicalFileName, so each button fetches its own
                // document.
                ViewReports_Btn.Click += (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, patientLabReports.PhysicalFileName);

                return convertView;
            }

            /// <summary>
            /// The first tap sets the flag and later taps return early. It is cleared only by a
            /// missing report, a thrown exception or OnDestroyView; on success it stays set here.
            /// </summary>
            private void ReportBtn_ViewPdfClick(object objSender, EventArgs eArgs, string physicalFileName)
            {
                if (Common.IsPdfDocumentLoaded)
                    return;
                Common.IsPdfDocumentLoaded = true;

                // The fetch runs on the thread pool to keep the UI thread free, and results go
                // back through RunOnUiThread because Android views must be touched on the UI
                // thread.
                Task.Run(async () =>
                {
                    try
                    {
                        var fileInfo = await _viewModel.GetPatientDiagnosticTestDocumentFile(physicalFileName);

                        ((Activity)acontext).RunOnUiThread(() =>
                        {
                            // A null result or empty Base64 content counts as no report.
                            if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                            {
                                var fragmentManager = ((AppCompatActivity)acontext).SupportFragmentManager;
                                var fragment = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);
                                fragment.Show(fragmentManager, "Pdf_tag");
                            }
                            else
                            {
                                var toast = Toast.MakeText((Activity)acontext, "Report Not Available", ToastLength.Short);
                                toast.SetGravity(GravityFlags.Center, 0, 0);
                                toast.Show();

                                // Cleared so the user can tap again after the toast.
                                Common.IsPdfDocumentLoaded = false;
                            }
                        });
                    }
                    catch (Exception)
                    {
                        // A failed fetch only clears the flag; no message is shown.
                        Common.IsPdfDocumentLoaded = false;
                    }
                });
            }
        }
    }
}
