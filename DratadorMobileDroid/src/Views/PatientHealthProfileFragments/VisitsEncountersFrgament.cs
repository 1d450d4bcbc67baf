/*
 * Lists the patient's visits and encounters on the main activity and opens the PDF report for a
 * tapped visit. Each resume subscribes again to the view model's appointment list, and a fresh
 * adapter is built whenever that property changes. A null or empty list clears the ListView and
 * shows the no-records text. Each row formats practice, location, provider, date, time and status,
 * and its report icon fetches the document on a background task. The static
 * Common.IsPdfDocumentLoaded flag blocks overlapping fetches and is cleared on failure, on a
 * missing document and in OnDestroyView.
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
    /// Presented in frameLayoutmain of the MainViewModel activity, added to the back stack and
    /// popped inclusively.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.frameLayoutmain, true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.VisitsEncountersFrgament")]
    public class VisitsEncountersFrgament : MvxFragment
    {
        private PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// Subscription to AppointmentList changes, kept so it can be disposed before subscribing
        /// again and when the view goes away.
        /// </summary>
        private IDisposable _AppointmentList;
        private AppointmentListCustomAdapter AppointmentListAdapter;
        private MainActivity _thisActivity;
        public ListView AppointmentList;
        TextView NoRecordsFoundText;

        /// <summary>
        /// The only constructor takes the view model, so this fragment is always created with one
        /// in hand.
        /// </summary>
        public VisitsEncountersFrgament(PatientHealthProfileViewModel viewmodel)
        {
            this._viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_visits_encounters, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Cached host used by OnResume, BindAppointmentListView and OnDestroyView; a host that
            // is not a MainActivity fails on the next line.
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");
            // Shown while the view exists and hidden again in OnDestroyView.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Found through the activity window; by OnResume the fragment layout holding these ids
            // is attached.
            AppointmentList = _thisActivity.FindViewById<ListView>(Resource.Id.AppointmentList);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.noRecordsFoundText);
            // Disposing before subscribing again means a fragment that is resumed twice still has
            // just one change handler.
            _AppointmentList?.Dispose();
            _AppointmentList = _viewmodel.WeakSubscribe(() => _viewmodel.AppointmentList, (sender, eventArgs) =>
            {
                BindAppointmentListView();
            });
            // Binds data that was loaded before the subscription existed.
            BindAppointmentListView();
        }

        private void BindAppointmentListView()
        {
            // For example, 5 appointments give a 5-row list with the empty text hidden; null or 0
            // items take the else branch.
            if (_viewmodel.AppointmentList != null && _viewmodel.AppointmentList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                AppointmentListAdapter = new AppointmentListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, _viewmodel);
                AppointmentList.Adapter = AppointmentListAdapter;
            }
            else
            {
                // Removing the adapter clears rows left from an earlier non-empty list so they do
                // not show beside the no-records text.
                AppointmentList.Adapter = null;
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // After this, AppointmentList changes no longer call back into views of a destroyed
            // layout.
            _AppointmentList?.Dispose();
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            // Clears the flag left by a pending fetch so report icons on the next screen respond.
            Common.IsPdfDocumentLoaded = false;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        void bal(object sender, PropertyChangedEventArgs eventArgs)
        {
            BindAppointmentListView();
        }

        /// <summary>
        /// Keeps the list reference it was given at construction; when the view model assigns a new
        /// list, the subscription builds a new adapter instead of refreshing this one.
        /// </summary>
        public class AppointmentListCustomAdapter : BaseAdapter
        {
            private PatientHealthProfileViewModel _viewModel;
            private readonly LayoutInflater inflater;
            private Context acontext;
            private List<EpisodeAppointmentRequest> appointmentList;
            
            public AppointmentListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthProfileViewModel ViewModel)
            {
                // The context is later cast to Activity and AppCompatActivity, so it must be an
                // AppCompat activity.
                inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
                this._viewModel = ViewModel;
                acontext = context;
                this.appointmentList = _viewModel.AppointmentList;
            }

            public override int Count
            {
                get
                {
                    // A null list gives zero rows.
                    if (appointmentList != null)
                    {
                        return Convert.ToInt32(appointmentList.Count());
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
                // Returns the position rather than the appointment; GetView indexes the list
                // directly.
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                EpisodeAppointmentRequest episodeAppointmentRequest = appointmentList[position];
                // Each call inflates a fresh row and ignores convertView, so the single click
                // handler added below always sits on a new view.
                convertView = inflater.Inflate(Resource.Layout.row_view_pateint_visit, null);

                TextView PatientVisitText = convertView.FindViewById<TextView>(Resource.Id.patientVisitText);
                TextView PracticeLocations = convertView.FindViewById<TextView>(Resource.Id.PracticeLocations);
                TextView Locations = convertView.FindViewById<TextView>(Resource.Id.Locations);
                TextView EpisiodeProviderName = convertView.FindViewById<TextView>(Resource.Id.EpisiodeProviderName);
                TextView DateText = convertView.FindViewById<TextView>(Resource.Id.date);
                TextView Time = convertView.FindViewById<TextView>(Resource.Id.time);
                TextView PatientName = convertView.FindViewById<TextView>(Resource.Id.patient);
                ImageView ReportImage = convertView.FindViewById<ImageView>(Resource.Id.report_image);

                // Blank strings show "-NA-".
                PatientVisitText.Text = string.IsNullOrEmpty(episodeAppointmentRequest.AppointmentTypeName) ? "-NA-" : episodeAppointmentRequest.AppointmentTypeName;
                var PracticeLocation = string.IsNullOrEmpty(episodeAppointmentRequest.PracticeName) ? "-NA-" : episodeAppointmentRequest.PracticeName;
                var Location = string.IsNullOrEmpty(episodeAppointmentRequest.LocationName) ? "-NA-" : episodeAppointmentRequest.LocationName;
                // Practice and location are joined with " ,   "; for example, an empty practice
                // and the location "North" give "-NA- ,   North".
                PracticeLocations.Text = PracticeLocation  + " ,   " + Location ;
                Locations.Text = string.IsNullOrEmpty(episodeAppointmentRequest.LocationAddress) ? "-NA-" : episodeAppointmentRequest.LocationAddress;
                EpisiodeProviderName.Text = string.IsNullOrEmpty(episodeAppointmentRequest.ProviderName) ? "-NA-" : episodeAppointmentRequest.ProviderName;
                // A missing date shows "-NA-"; otherwise month/day/year, where "/" takes the
                // current culture's date separator.
                if(episodeAppointmentRequest.ApoointmentDate != null)
                {
                    DateText.Text = episodeAppointmentRequest.ApoointmentDate == null ? "-NA-" : episodeAppointmentRequest.ApoointmentDate.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    DateText.Text = "-NA-";
                }               
                // ToShortTimeString follows the current culture, so this matches midnight only
                // where that culture writes it as "12:00 AM"; a midnight start or end shows "00:00
                // - 00:00" for the whole range.
                if (episodeAppointmentRequest.AppointmentStartTime.ToShortTimeString() == "12:00 AM" || episodeAppointmentRequest.AppointmentEndTime.ToShortTimeString() == "12:00 AM")
				{
                    Time.Text = "00:00 - 00:00";
                }
                else
				{
                    // Otherwise both times use 12-hour form with the AM/PM designator; for
                    // example, 9:05 to 14:30 gives "09:05 AM - 02:30 PM".
                    Time.Text = episodeAppointmentRequest.AppointmentStartTime.ToString("hh:mm tt") + " - " + episodeAppointmentRequest.AppointmentEndTime.ToString("hh:mm tt");
                }
                // The row's patient field shows the status name.
                PatientName.Text = string.IsNullOrEmpty(episodeAppointmentRequest.StatusesName) ? "-NA-" : episodeAppointmentRequest.StatusesName;
                // The invariant culture keeps the request date as year/month/day with literal
                // slashes; it is null when there is no appointment date.
                string AppointmentDate = episodeAppointmentRequest.ApoointmentDate?.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);


                ReportImage.Click -= (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, episodeAppointmentRequest.EpisodeId, episodeAppointmentRequest.PatientId, AppointmentDate, (int?)episodeAppointmentRequest.ProviderId, episodeAppointmentRequest.EpisodeAudioTranscriptionId);
                // The provider id, cast to int?, fills the memberId argument; the lambda captures
                // this row's appointment, so a tap fetches that row's report.
                ReportImage.Click += (objSender, eArgs) => ReportBtn_ViewPdfClick(objSender, eArgs, episodeAppointmentRequest.EpisodeId, episodeAppointmentRequest.PatientId, AppointmentDate, (int?)episodeAppointmentRequest.ProviderId, episodeAppointmentRequest.EpisodeAudioTranscriptionId);

                return convertView;
            }

            /// <summary>
            /// The tap handler returns at once, and the outer catch sees only failures to start the
            /// task.
            /// </summary>
            void ReportBtn_ViewPdfClick(object objSender, EventArgs eArgs, long? episodeId, long? patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId)
            {
                try
                {
                    Task.Run(async () =>
                    {
                        // Taps that arrive while the flag is set do nothing.
                        if (!Common.IsPdfDocumentLoaded)
                        {
                            Common.IsPdfDocumentLoaded = true;                          
                           
                            try
                            {
                            // Casting the nullable episode and patient ids throws if either is
                            // null; because the cast is inside the try, that clears the flag and
                            // posts the exception.
                            var fileInfo = await _viewModel.GetPatientAppointmentDocument((int)episodeId, (int)patientId, appointmentDate, memberId, episodeAudioTranscriptionId);
                            (acontext as Activity).RunOnUiThread(() =>
                            {
                                // A document with no Base64 content is treated as unavailable.
                                if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                                {
                                    Android.Support.V4.App.FragmentManager fm = (acontext as AppCompatActivity).SupportFragmentManager;
                                    var pdfFragment = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);
                                    // Shown through the activity's support fragment manager under
                                    // the "Pdf_tag" tag; the flag stays set after a successful
                                    // show.
                                    pdfFragment.Show(fm, "Pdf_tag");
                                }
                                else
                                {
                                    var toast = Toast.MakeText(acontext as Activity, "Report Not Available", ToastLength.Short);
                                    toast.SetGravity(GravityFlags.Center, 0, 0);
                                    toast.Show();
                                    // Clearing the flag lets the user tap again after the toast.
                                    Common.IsPdfDocumentLoaded = false;
                                }
                            });
                            }
                            catch (Exception ex)
                            {
                                Common.IsPdfDocumentLoaded = false;
                                // Nothing awaits this task, so errors go to the view model instead
                                // of being rethrown.
                                _viewModel.PostException(ex);
                            }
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
