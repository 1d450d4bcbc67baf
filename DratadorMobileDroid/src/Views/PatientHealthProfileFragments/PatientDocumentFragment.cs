/*
 * Lists the documents of the patient's episodes, each with a button that opens the stored file,
 * and shows a "no records" text when there are none. The fragment's lifecycle matches the
 * allergies screen: views are found on resume, the view model's EpisodeDocumentsList is watched
 * weakly, and each change builds a new nested adapter. A tap fetches file details through the view
 * model on a background task. MP4 files start a video screen by URL, and other files open a PDF
 * dialog built from Base64 content. The shared Common.IsPdfDocumentLoaded flag blocks a second
 * open while one is in progress and is cleared on the not-available paths, on a faulted task and
 * when the view is destroyed.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Newtonsoft.Json;
using PCLCrypto;
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using CircleImageView = Refractored.Controls.CircleImageView;
using Dratador.Mobile.Core.Utility.Enumeration;
using MvvmCross.WeakSubscription;
using Xamarin.Auth;
using System.IO;
using Android.Net;
using Android.Graphics.Drawables;
using Android.Provider;
using System.Threading.Tasks;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using LayoutInflater = Android.Views.LayoutInflater;
using Uri = Android.Net.Uri;
using Xamarin.Essentials;
using FFImageLoading;
using System.ComponentModel;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    /// <summary>
    /// Hosted in content_frame of the activity presenting MainViewModel, with the transaction added
    /// to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientDocumentFragment")]
    public class PatientDocumentFragment : MvxFragment
    {
        PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// Subscription token for EpisodeDocumentsList; disposed before resubscribing and in
        /// OnDestroyView so one handler at most is live.
        /// </summary>
        private IDisposable _PatientDocumentsList;
        PatientDocumentsListCustomAdapter DocumentListAdapter;
        /// <summary>
        /// Public because the adapter reaches the host activity through the fragment reference
        /// passed to it.
        /// </summary>
        public MainActivity _thisActivity;
        public ListView PatientDocumentList;
        private TextView NoRecordsFoundText;

        public PatientDocumentFragment(PatientHealthProfileViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Null parent: the view is not attached here, and the base view is discarded in favour
            // of the binding-aware one.
            var ignore = this.BindingInflate(Resource.Layout.fragment_patient_document, null);
            return ignore;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Must run before OnResume, which dereferences this field; a host that is not a
            // MainActivity leaves it null.
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Found through the activity, so the first view with this id in the whole activity
            // hierarchy is used.
            PatientDocumentList = _thisActivity.FindViewById<ListView>(Resource.Id.patientDocuments);

            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.noRecordsFoundText);

            _PatientDocumentsList?.Dispose();
            // Rebuilds the adapter whenever the view model raises a change for
            // EpisodeDocumentsList, such as when the list is reassigned.
            _PatientDocumentsList = _viewmodel.WeakSubscribe(() => _viewmodel.EpisodeDocumentsList, (sender, eventArgs) =>
            {
                BindPatientDocumentsList();
            });
            // Binds data loaded before the subscription, since no change event will come for it.
            BindPatientDocumentsList();
        }

        /// <summary>
        /// Binds patient Documents list 
        /// </summary>
        private void BindPatientDocumentsList()
        {
            // Null or empty shows only the empty-state text; any adapter already set stays on the
            // list.
            if (_viewmodel.EpisodeDocumentsList != null && _viewmodel.EpisodeDocumentsList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                // Passes this fragment so the adapter can use _thisActivity when it starts the
                // video screen.
                DocumentListAdapter = new PatientDocumentsListCustomAdapter(_thisActivity, BindingContext as IMvxAndroidBindingContext, _viewmodel, this);
                PatientDocumentList.Adapter = DocumentListAdapter;
            }
            else
            {
                NoRecordsFoundText.Visibility=ViewStates.Visible;
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _PatientDocumentsList?.Dispose();
            NoRecordsFoundText.Visibility= ViewStates.Gone;
            // Clears the shared open-in-progress flag so the next visit to this screen can open
            // files; a flag still set would make every tap do nothing.
            Common.IsPdfDocumentLoaded = false;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
        public class PatientDocumentsListCustomAdapter : BaseAdapter
        {
            PatientHealthProfileViewModel _viewModel;
            private readonly LayoutInflater inflater;
            Context acontext;
            /// <summary>
            /// Reference taken once at construction; a reassigned view model list needs a new
            /// adapter to show.
            /// </summary>
            private List<EpisodeDocument> patientDocumentList;
            private PatientDocumentFragment _patientDocumentFragment;
            /// <summary>
            /// The binding context parameter is accepted but not stored.
            /// </summary>
            public PatientDocumentsListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthProfileViewModel ViewModel, PatientDocumentFragment patientDocumentFragment)
            {
                inflater = (Android.Views.LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                patientDocumentList = _viewModel.EpisodeDocumentsList;
                _patientDocumentFragment = patientDocumentFragment;
            }

            /// <summary>
            /// No. of documents to be displayed
            /// </summary>
            public override int Count
            {
                get
                {
                    if (patientDocumentList != null)
                    {
                        // A null list reports zero rows so GetView is never asked for an index
                        // into null.
                        return Convert.ToInt32(patientDocumentList.Count());
                    }
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Returns the boxed position, not the document.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            /// <summary>
            /// Set value to document row and its controls
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A new row is inflated on every call and convertView is ignored, so each row's
                // views and handlers start empty.
                convertView = inflater.Inflate(Resource.Layout.custom_view_patient_document_list_item, null);
                EpisodeDocument episodeDocument = patientDocumentList[position];
                TextView txtDescription = convertView.FindViewById<TextView>(Resource.Id.txtDescription);
                TextView txtTreatemntDate = convertView.FindViewById<TextView>(Resource.Id.txtTreatemntDate);
                TextView txtDocumentTypeName = convertView.FindViewById<TextView>(Resource.Id.txtDocumentTypeName);
                TextView txtEpisodeDocumentFolderName = convertView.FindViewById<TextView>(Resource.Id.txtEpisodeDocumentFolderName);
                TextView txtProviderDisplayName = convertView.FindViewById<TextView>(Resource.Id.txtProviderDisplayName);
                TextView txtAccidentDate = convertView.FindViewById<TextView>(Resource.Id.txtAccidentDate);
                TextView txtCaseTypeName = convertView.FindViewById<TextView>(Resource.Id.txtCaseTypeName);
                TextView txtCreatedBy = convertView.FindViewById<TextView>(Resource.Id.txtCreatedBy);
                Button ViewReport = convertView.FindViewById<Button>(Resource.Id.btnViewReport);
                
                txtDescription.Text = !string.IsNullOrEmpty(episodeDocument.Description) ? "Description : "+ episodeDocument.Description : "-NA-";
                // A non-null date goes through Convert.ToDateTime, drops the time part and prints
                // month/day/year with two-digit month and day; a null shows "-NA-".
                txtTreatemntDate.Text = episodeDocument.TreatmentDate!=null ? Convert.ToDateTime(episodeDocument.TreatmentDate).Date.ToString("MM/dd/yyyy") : "-NA-";
                txtDocumentTypeName.Text = !string.IsNullOrEmpty(episodeDocument.DocumentTypeName) ? episodeDocument.DocumentTypeName : "-NA-";
                txtEpisodeDocumentFolderName.Text = !string.IsNullOrEmpty(episodeDocument.EpisodeDocumentFolderName) ? episodeDocument.EpisodeDocumentFolderName : "-NA-";
                txtProviderDisplayName.Text = !string.IsNullOrEmpty(episodeDocument.ProviderDisplayName) ? episodeDocument.ProviderDisplayName : "-NA-";
                // The "DOA : " prefix is kept even when the accident date is missing.
                txtAccidentDate.Text = episodeDocument.AccidentDate != null ? "DOA : " + Convert.ToDateTime(episodeDocument.AccidentDate).Date.ToString("MM/dd/yyyy") : "DOA : -NA-";
                txtCaseTypeName.Text = !string.IsNullOrEmpty(episodeDocument.CaseTypeName) ? episodeDocument.CaseTypeName : "-NA-";
                txtCreatedBy.Text = !string.IsNullOrEmpty(episodeDocument.CreatedByMember) ? "Created by : "+ episodeDocument.CreatedByMember : "-NA-";

                // The row was inflated fresh above, so after these two statements the button
                // carries one click handler, which captures this row's PhysicalFileName.
                ViewReport.Click -= (object objSender, EventArgs eArgs) =>
                {
                    ReportBtn_ViewPdfClick(objSender, eArgs, episodeDocument.PhysicalFileName);
                };
                ViewReport.Click += (object objSender, EventArgs eArgs) =>
                {
                    ReportBtn_ViewPdfClick(objSender, eArgs, episodeDocument.PhysicalFileName);
                };
                return convertView;
            }

            /// <summary>
            /// Called on the UI thread from the button. The work runs on a pool thread, and
            /// anything that touches views is sent back with RunOnUiThread.
            /// </summary>
            private void ReportBtn_ViewPdfClick(object objSender, EventArgs eArgs , string physicalFileName)
            {
                try
                {
                    Task.Run(async () =>
                    {
                        // Test and set happen before the await, so a second tap during the fetch
                        // finds the flag set and does nothing. Both checks run on pool threads, so
                        // two taps processed at the same moment can both pass.
                        if (!Common.IsPdfDocumentLoaded)
                        {
                            Common.IsPdfDocumentLoaded = true;
                            var fileInfo = await _viewModel.GetPatientDiagnosticTestDocumentFile(physicalFileName);
                            // The name is uppercased first, so "clip.mp4" and "clip.MP4" both give
                            // ".MP4". A null physicalFileName makes ToUpper throw, and the faulted
                            // continuation below then clears the flag.
                            if (System.IO.Path.GetExtension(physicalFileName.ToUpper()).Equals(".MP4"))
                            {
                                if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.FileAttachmentUrl))
                                {   
                                    // Launched as an activity through an Intent that carries the
                                    // URL and file name as extras. On this success path the flag
                                    // stays set until the not-available branch, a fault, or
                                    // OnDestroyView clears it.
                                    Intent videoFragment = new Intent(_patientDocumentFragment._thisActivity, typeof(ViewingUploadedVideoFileDialogFragment));
                                    videoFragment.PutExtra("url", fileInfo.FileAttachmentUrl);
                                    videoFragment.PutExtra("filename", fileInfo.PhysicalFileName);
                                    _patientDocumentFragment._thisActivity.StartActivity(videoFragment);
                                }
                                else
                                {
                                    // Toast calls must run on the UI thread, and the flag is
                                    // cleared there so the user can retry.
                                    _patientDocumentFragment._thisActivity.RunOnUiThread(() =>
                                    {
                                        Toast toast = Toast.MakeText(acontext, "Video File is Not Available", ToastLength.Short);
                                        toast.SetGravity(GravityFlags.Center, 0, 0);
                                        toast.Show();
                                        Common.IsPdfDocumentLoaded = false;
                                    });
                                }
                            }
                            else
                            {
                                ((Android.App.Activity)acontext).RunOnUiThread(() =>
                                {
                                    // The PDF dialog needs non-empty Base64 content; otherwise the
                                    // user gets a toast and the flag is cleared.
                                    if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                                    {
                                        // Assumes the adapter's context is an AppCompatActivity;
                                        // the fragment passes its MainActivity, which satisfies
                                        // this.
                                        var transaction = ((Android.Support.V7.App.AppCompatActivity)acontext).SupportFragmentManager;
                                        // Shown under the tag "Pdf_tag" through the activity's
                                        // support fragment manager. The flag is not cleared on
                                        // this path.
                                        var dialogFragment = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);
                                        dialogFragment.Show(transaction, "Pdf_tag");
                                    }
                                    else
                                    {
                                        Toast toast = Toast.MakeText(acontext, "Report Not Available", ToastLength.Short);
                                        toast.SetGravity(GravityFlags.Center, 0, 0);
                                        toast.Show();
                                        Common.IsPdfDocumentLoaded = false;
                                    }
                                });
                            }
                        }
                    }).ContinueWith(t =>
                    {
                        // Runs after the background task ends. Only a fault (an AggregateException
                        // in t.Exception) clears the flag and reports the error through the view
                        // model; a normal finish changes nothing.
                        if (t.IsFaulted)
                        {
                            Common.IsPdfDocumentLoaded = false;
                            _viewModel.PostException(t.Exception);
                        }
                    });

                }
                catch (System.Exception ex)
                {
                    // Only catches errors raised while scheduling the task; exceptions inside the
                    // async body surface through the continuation above instead.
                    _viewModel.PostException(ex);
                }
            }

        }
    }
}
