/*
 * Shows a patient's health-record documents for one document type and lets the user open each one
 * as a PDF. On resume the fragment finds the list and empty-state views in the host activity and
 * subscribes weakly to the view model's PatientHealthRecordList. Each time that property changes
 * it builds a new PatientRecordListCustomAdapter. The adapter draws one cell per EpisodeDocument.
 * A tap on a cell's view button fetches the file through the view model off the UI thread and
 * shows it in a PdfFragment dialog. The click handler and OnDestroyView share the static
 * Common.IsPdfDocumentLoaded flag, which stops document loads from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    /// <summary>
    /// Presented inside MainViewModel's content_frame container and added to the back stack, so
    /// Back returns to the screen shown before.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel),Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientHealthRecordDetailFragment")]
    public class PatientHealthRecordDetailFragment : MvxFragment<PatientHealthRecordDetailViewModel>
    {
        /// <summary>
        /// Holds the weak subscription to PatientHealthRecordList changes; OnResume replaces it
        /// each time and OnDestroyView disposes it.
        /// </summary>
        private IDisposable _PatientRecordsList;
        private PatientRecordListCustomAdapter RecordsListAdapter;
        private MainActivity _thisActivity;
        public ListView PatientRecordsList;
        private TextView NoRecordsFoundText;
        private AppCompatImageButton epiosde_filter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate wires the layout's MvvmCross bindings to this fragment's ViewModel;
            // the view returned by base.OnCreateView is discarded.
            View view = this.BindingInflate(Resource.Layout.fragment_health_records_detail, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The host must be a MainActivity, because the cast result is used right away, and the
            // filter button lives in the activity's layout, not in this fragment's.
            _thisActivity = Activity as MainActivity;
            // The button stays hidden while this screen is shown, and OnDestroyView makes it
            // visible again.
            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.epiosde_filter);
            epiosde_filter.Visibility = ViewStates.Gone;

            // DocumentTypeId 1 gives the title "Imaging"; any other value, including the 2 sent by
            // the records screen's lab entry, gives "Labs".
            if ((ViewModel._viewModelParams.DocumentTypeId == 1))
                (Activity as MainActivity).SetCustomTitle("Imaging");
            else
                (Activity as MainActivity).SetCustomTitle("Labs");
        }

        public override void OnResume()
        {
            base.OnResume();
            // These views are looked up through the activity on every resume, so the activity's
            // view tree must contain them by this point.
            PatientRecordsList = _thisActivity.FindViewById<ListView>(Resource.Id.patientRecordsList);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.noRecordsFoundText);

            // Disposing the old subscription first stops repeated resumes from stacking handlers
            // that would each rebuild the adapter.
            _PatientRecordsList?.Dispose();
            _PatientRecordsList = ViewModel.WeakSubscribe(() => ViewModel.PatientHealthRecordList, (sender, eventArgs) =>
            {
                BindPatientRecordsList();
            });

            // Binds once right away, because the subscription only reacts to later changes of the
            // property.
            BindPatientRecordsList();
        }

        private void BindPatientRecordsList()
        {

            // A null list and an empty list both take the else branch, which clears the list and
            // shows the "no records" text.
            if (ViewModel.PatientHealthRecordList != null && ViewModel.PatientHealthRecordList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                // Each rebind builds a new adapter because the adapter captures the list reference
                // when it is created; keeping the old adapter would keep showing the previous
                // list.
                RecordsListAdapter = new PatientRecordListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, ViewModel);
                PatientRecordsList.Adapter = RecordsListAdapter;
            }
            else
            {
                PatientRecordsList.Adapter = null;
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }           
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _PatientRecordsList?.Dispose();
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            // Clears the shared PDF flag, which the click handler leaves set after a successful
            // load, so taps work again the next time this screen is shown.
            Common.IsPdfDocumentLoaded = false;
            epiosde_filter.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Adapter over the EpisodeDocument list the view model held when the adapter was created;
        /// GetItemId and GetItem both report the row position.
        /// </summary>
        public class PatientRecordListCustomAdapter : BaseAdapter
        {
            PatientHealthRecordDetailViewModel _viewModel;
            private readonly LayoutInflater inflater;
            Context acontext;
            private List<EpisodeDocument> patientDocumentList;
            public PatientRecordListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthRecordDetailViewModel ViewModel)

            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                patientDocumentList = _viewModel.PatientHealthRecordList;
            }

            public override int Count
            {
                get
                {
                    // Reports zero rows when the list is null, so the ListView draws nothing
                    // instead of failing.
                    if (patientDocumentList != null) return Convert.ToInt32(patientDocumentList.Count());
                    return 0;

                }
            }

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
                var episodeDocument = patientDocumentList[position];
                // Inflates a fresh cell on every call instead of reusing convertView, so each row
                // view is new and carries only the handler attached below.
                convertView = inflater.Inflate(Resource.Layout.custom_health_record_detail_cell, null);

                var descriptionTextBox = convertView.FindViewById<TextView>(Resource.Id.detailDescriptionTextBox);
                var treatmentDateTextBox = convertView.FindViewById<TextView>(Resource.Id.detailTreatmentDateTextBox);
                var documentTypeTextBox = convertView.FindViewById<TextView>(Resource.Id.detailDocumentTypeTextBox);
                var folderNameTextBox = convertView.FindViewById<TextView>(Resource.Id.detailFolderNameTextBox);
                var providerNameTextBox = convertView.FindViewById<TextView>(Resource.Id.detailProviderNameTextBox);
                var accidentDateTextBox = convertView.FindViewById<TextView>(Resource.Id.detailAccidentDateTextBox);
                var caseNameTextBox = convertView.FindViewById<TextView>(Resource.Id.detailcCaseNameTextBox);
                var createByTextBox = convertView.FindViewById<TextView>(Resource.Id.detailCreatedByMemberNameTextBox);
                var viewBtn = convertView.FindViewById<Button>(Resource.Id.detailViewReportBtn);

                // Empty text fields show "-NA-"; Description and CreatedByMember get a label
                // prefix, so a description "Knee MRI" shows as "Description : Knee MRI".
                descriptionTextBox.Text = string.IsNullOrEmpty(episodeDocument.Description) ? "-NA-" : "Description : "+ episodeDocument.Description;
                // Dates use the MM/dd/yyyy format, so 5 March 2021 shows as 03/05/2021; a null
                // date shows "-NA-".
                treatmentDateTextBox.Text = episodeDocument.TreatmentDate != null ? episodeDocument.TreatmentDate.Value.ToString("MM/dd/yyyy") : "-NA-";
                documentTypeTextBox.Text = string.IsNullOrEmpty(episodeDocument.DocumentTypeName) ? "-NA-" : episodeDocument.DocumentTypeName;
                folderNameTextBox.Text = string.IsNullOrEmpty(episodeDocument.EpisodeDocumentFolderName) ? "-NA-" : episodeDocument.EpisodeDocumentFolderName;
                providerNameTextBox.Text = string.IsNullOrEmpty(episodeDocument.ProviderDisplayName) ? "-NA-" : episodeDocument.ProviderDisplayName;
                accidentDateTextBox.Text = episodeDocument.AccidentDate != null ? episodeDocument.AccidentDate.Value.ToString("MM/dd/yyyy") : "-NA-";
                caseNameTextBox.Text = string.IsNullOrEmpty(episodeDocument.CaseTypeName) ? "-NA-" : episodeDocument.CaseTypeName;
                createByTextBox.Text = string.IsNullOrEmpty(episodeDocument.CreatedByMember) ? "-NA-" : "Created by : "+episodeDocument.CreatedByMember;

                viewBtn.Click -=(objSender, eArgs)=> ReportBtn_ViewPdfClick(objSender, eArgs, episodeDocument.PhysicalFileName);
                // The lambda captures this row's PhysicalFileName, so a tap loads the document of
                // the row that was tapped.
                viewBtn.Click += (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, episodeDocument.PhysicalFileName);
                return convertView;
            }

            private void ReportBtn_ViewPdfClick(object objSender, EventArgs eArgs,string physicalFileName)
            {
                // Runs on a thread-pool thread so the fetch does not block the UI; the task is
                // neither awaited nor observed.
                Task.Run(async () =>
                {
                    if(!Common.IsPdfDocumentLoaded)
                    {
                        // The flag is set before the await, so later taps are ignored while this
                        // document is being fetched; it is cleared again on an empty result or an
                        // exception.
                        Common.IsPdfDocumentLoaded = true;
                        try
                        {
                        // Dialogs and toasts must be created on the main thread, so the result is
                        // posted back with RunOnUiThread; acontext must be an Activity, and an
                        // AppCompatActivity for the dialog path.
                        var fileInfo = await _viewModel.GetPatientDiagnosticTestDocumentFile(physicalFileName);
                        ((Android.App.Activity)acontext).RunOnUiThread(() =>
                        {
                            // A null result, or one without Base64Content, is treated as "not
                            // available".
                            if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                            {
                                FragmentManager manager = ((AppCompatActivity)acontext).SupportFragmentManager;
                                var PopUp = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);
                                // This handler does not clear the flag after showing the dialog;
                                // OnDestroyView is what clears it.
                                PopUp.Show(manager, "Pdf_tag");
                            }
                            else
                            {
                                Toast toast = Toast.MakeText((Android.App.Activity)acontext, "Report Not Available", ToastLength.Short);
                                toast.SetGravity(GravityFlags.Center, 0, 0);
                                toast.Show();
                                Common.IsPdfDocumentLoaded = false;
                            }
                        });
                        }
                        catch (Exception ex)
                        {
                            // A failed fetch releases the flag so the user can try again, and the
                            // exception is passed to the view model.
                            Common.IsPdfDocumentLoaded = false;
                            _viewModel.PostException(ex);
                        }
                    }
                });
            }
        }
    }
}
