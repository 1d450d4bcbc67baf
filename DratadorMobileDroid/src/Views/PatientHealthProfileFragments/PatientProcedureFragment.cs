/*
 * Shows the patient's procedures as a list on the main activity and lets the user open the report
 * for any row as a PDF. Each time the fragment resumes it subscribes to the view model's procedure
 * list and builds a new adapter whenever that property changes. A no-records text is shown when
 * the list is null or empty. A row's report icon starts a background fetch through the view model.
 * The static Common.IsPdfDocumentLoaded flag ignores further taps while a fetch is in progress,
 * and it is cleared on failure, on an empty result and when the view is destroyed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using Android.Support.V7.App;
using System.ComponentModel;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    /// <summary>
    /// Hosted in the frameLayoutmain container of the MainViewModel activity and added to the back
    /// stack; popping uses the inclusive flag.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.frameLayoutmain, true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.PatientProcedureFragment")]
    public class PatientProcedureFragment : MvxFragment
    {
        private PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// Handle for the weak property subscription; disposing it stops rebinds, so it is replaced
        /// on every resume and released in OnDestroyView.
        /// </summary>
        private IDisposable _PatientProcedureList;
        private PatientProcedureListCustomAdapter PatientProcedureListAdapter;
        private MainActivity _thisActivity;
        public ListView ProcedureList;
        TextView NoRecordsFoundText;

        /// <summary>
        /// The view model is handed in by the caller, and every binding below reads it.
        /// </summary>
        public PatientProcedureFragment(PatientHealthProfileViewModel viewmodel)
        {
            this._viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates with MvvmCross bindings and no parent, so the layout is not attached to
            // container here.
            return this.BindingInflate(Resource.Layout.fragment_patient_procedure, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The activity is cached because OnResume, the binding method and OnDestroyView all
            // reach views and the episode filter through it; the host must be a MainActivity.
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");
            // The episode filter is visible only while this fragment's view exists; OnDestroyView
            // hides it again.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            // These lookups search the whole activity window, so they rely on the fragment's
            // layout being attached, which holds by OnResume.
            ProcedureList = _thisActivity.FindViewById<ListView>(Resource.Id.ProcedureList);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.noRecordsFoundText);
            // Disposing the previous subscription first keeps repeated resumes from stacking
            // handlers that would each rebuild the adapter.
            _PatientProcedureList?.Dispose();
            _PatientProcedureList = _viewmodel.WeakSubscribe(() => _viewmodel.PatientProceduresList, (sender, eventArgs) =>
            {
                BindPatientProcedureList();
            });
            // The subscription reacts only to later changes, so a list that is already loaded is
            // bound here.
            BindPatientProcedureList();
        }

        /// <summary>
        /// Builds a new adapter rather than refreshing the old one, because the adapter keeps the
        /// list reference it was given; for example, 3 procedures give a 3-row list with the
        /// no-records text hidden, while null or 0 items show that text.
        /// </summary>
        private void BindPatientProcedureList()
        {
            if (_viewmodel.PatientProceduresList != null && _viewmodel.PatientProceduresList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                PatientProcedureListAdapter = new PatientProcedureListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, _viewmodel);

                ProcedureList.Adapter = PatientProcedureListAdapter;
            }
            else
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // After this, property changes no longer reach views this fragment has released.
            _PatientProcedureList?.Dispose();
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            // Clearing the shared flag keeps a fetch that was still pending from blocking report
            // taps on the next screen.
            Common.IsPdfDocumentLoaded = false;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        void bak(object sender, PropertyChangedEventArgs eventArgs)
        {
            BindPatientProcedureList();
        }

        /// <summary>
        /// Adapter over the procedure list reference taken at construction; a new list from the
        /// view model gets a new adapter through BindPatientProcedureList.
        /// </summary>
        public class PatientProcedureListCustomAdapter : BaseAdapter
        {
            private PatientHealthProfileViewModel _viewModel;
            private readonly LayoutInflater inflater;
            private Context acontext;
            private List<EpisodeSurgeryDetails> patientProcedureList;
            
            public PatientProcedureListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthProfileViewModel ViewModel)
            {
                // The context is later cast to Activity and AppCompatActivity to run on the UI
                // thread and show the PDF dialog, so it must be an AppCompat activity.
                inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
                this._viewModel = ViewModel;
                acontext = context;
                this.patientProcedureList = _viewModel.PatientProceduresList;
            }

            public override int Count
            {
                get
                {
                    // A null list counts as zero rows, so an adapter built before data arrives
                    // shows nothing instead of throwing.
                    if (patientProcedureList != null)
                    {
                        return Convert.ToInt32(patientProcedureList.Count());
                    }
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // Returns the position, not the record; GetView reads the record from the list
                // itself.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Positions map one to one onto list indexes, since Count is the list's size.
                EpisodeSurgeryDetails episodeSurgery = patientProcedureList[position];
                // A new row is inflated on every call instead of reusing convertView, so the click
                // handler below is attached once to a fresh view.
                convertView = inflater.Inflate(Resource.Layout.row_view_pateint_procedure, null);

                TextView PatientProcedureText = convertView.FindViewById<TextView>(Resource.Id.patientProcedureText);

                TextView patientProcedureDetails = convertView.FindViewById<TextView>(Resource.Id.patientProcedureDetails);
                TextView BodyPart = convertView.FindViewById<TextView>(Resource.Id.bodyPart);
                TextView DateTimeText = convertView.FindViewById<TextView>(Resource.Id.dateTime);
                TextView PatientText = convertView.FindViewById<TextView>(Resource.Id.patient);
                TextView Location = convertView.FindViewById<TextView>(Resource.Id.location);

                ImageView ReportImage = convertView.FindViewById<ImageView>(Resource.Id.report_image1);

                // Blank names show "-NA-"; the nested Surgery, body part, side, Member and
                // Location objects must themselves be non-null.
                PatientProcedureText.Text = string.IsNullOrEmpty(episodeSurgery.Surgery.Name) ? "-NA-" : episodeSurgery.Surgery.Name;
                var bodyPart = string.IsNullOrEmpty(episodeSurgery.ChiefComplaintBodyPart.Name) ? "-NA-" : episodeSurgery.ChiefComplaintBodyPart.Name;
                var bodyPartSide = string.IsNullOrEmpty(episodeSurgery.ChiefComplaintBodyPartSide.Name) ? "-NA-" : episodeSurgery.ChiefComplaintBodyPartSide.Name;
                // For example, a body part "Knee" with an empty side gives "Knee - -NA-".
                BodyPart.Text = bodyPart + " - " + bodyPartSide;
                if(episodeSurgery.ScheduledDate != null)
                {
                    // Month/day/year for display; in a .NET custom format "/" takes the current
                    // culture's date separator.
                    DateTimeText.Text = episodeSurgery.ScheduledDate?.ToString("MM/dd/yyyy");
                }
                else
                {
                    DateTimeText.Text = "-NA-";
                }
               
                PatientText.Text = string.IsNullOrEmpty(episodeSurgery.Member.DisplayName) ? "-NA-" : episodeSurgery.Member.DisplayName;
                Location.Text = string.IsNullOrEmpty(episodeSurgery.Location.Name) ? "-NA-" : episodeSurgery.Location.Name;

                // The request date is year/month/day under the invariant culture, so its digits
                // and slashes do not depend on device settings; a missing date passes null.
                string ScheduledDate = episodeSurgery.ScheduledDate?.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                ReportImage.Click -= (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, episodeSurgery.EpisodeId, episodeSurgery.PatientId, ScheduledDate, episodeSurgery.Member.MemberId, episodeSurgery.EpisodeAudioTranscriptionId);
                // The lambda captures this row's record, so a tap fetches the report for the row
                // that was tapped.
                ReportImage.Click += (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, episodeSurgery.EpisodeId, episodeSurgery.PatientId, ScheduledDate, episodeSurgery.Member.MemberId, episodeSurgery.EpisodeAudioTranscriptionId);
                return convertView;
            }

            /// <summary>
            /// Returns at once; the fetch runs on a thread-pool task and only UI work goes back
            /// through RunOnUiThread. The outer catch covers only starting the task, while failures
            /// inside it reach the inner catch.
            /// </summary>
            void ReportBtn_ViewPdfClick(object objSender, EventArgs eArgs, long? episodeId, long? patientId, string scheduledDate, int? memberId, int? episodeAudioTranscriptionId)
            {
                try
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                        // While the flag is set, further taps do nothing.
                        if (!Common.IsPdfDocumentLoaded)
                        {
                            Common.IsPdfDocumentLoaded = true;
                            // The nullable episode and patient ids are cast to int, which throws
                            // if either is null; the inner catch then clears the flag and posts
                            // the exception.
                            var fileInfo = await _viewModel.GetPatientAppointmentDocument((int)episodeId, (int)patientId, scheduledDate, memberId, episodeAudioTranscriptionId);
                            (acontext as Activity).RunOnUiThread(() =>
                            {
                                // A result without Base64 content counts as missing: a short
                                // centred toast appears and the flag is cleared so the user can
                                // tap again.
                                if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                                {
                                    Android.Support.V4.App.FragmentManager fm = (acontext as AppCompatActivity).SupportFragmentManager;
                                    var pdfFragment = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);
                                    // After a successful show the flag stays set; this fragment
                                    // clears it again in OnDestroyView.
                                    pdfFragment.Show(fm, "Pdf_tag");
                                }
                                else
                                {
                                    var toast = Toast.MakeText(acontext as Activity, "Report Not Available", ToastLength.Short);
                                    toast.SetGravity(GravityFlags.Center, 0, 0);
                                    toast.Show();
                                    Common.IsPdfDocumentLoaded = false;
                                }
                            });

                        }
                        }
                        catch (Exception ex)
                        {
                            // Clearing the flag here keeps one failed fetch from locking out every
                            // later report tap.
                            Common.IsPdfDocumentLoaded = false;
                            _viewModel.PostException(ex);
                        }
                    });


                }
                catch (Exception ex)
                {
                    _viewModel.PostException(ex);
                }
            }
        }
    }
}
