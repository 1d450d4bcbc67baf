/*
 * Shows the summary of one appointment in one of two layouts: the episode layout when the view
 * model holds an EpisodeAppointmentRequest, otherwise the pending-request layout filled from
 * AppointmentPendingRequest. OnViewCreated looks up the text views, then fills each one from the
 * view model, using "-NA-" wherever a value is empty. For pending requests it turns the
 * '~'-separated TimeSlots text into one line per slot and shows the host activity's epiosde_filter
 * view, which OnDestroyView hides again. The video chat button, when enabled, checks permissions
 * through MainActivity and then navigates on a background task. Errors are handed to the view
 * model's PostException.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    /// <summary>
    /// MvvmCross shows this fragment in content_frame of the activity that hosts MainViewModel,
    /// with the back-stack flag set to true.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientAppointmentSummaryFragment")]
    public class PatientAppointmentSummaryFragment : MvxFragment<PatientAppointmentSummaryViewModel>
    {
        /// <summary>
        /// Episode-layout fields, assigned in OnViewCreated.
        /// </summary>
        private TextView AppointmentName;
        private TextView Practice;
        private TextView Address;
        private TextView Provider;
        private TextView ScheduleDate;
        private TextView ScheduleTime;
        private TextView Status;
        private TextView AppointmentVideoChatBtn;

        /// <summary>
        /// Pending-request-layout fields, also assigned in OnViewCreated.
        /// </summary>
        private TextView ProviderName;
        private TextView PatientEmail;
        private TextView PatientReasonForAppointment;
        private TextView PatientAddress;
        private TextView PatientTimeSlots;
        private TextView PatientBodyPart;
        private TextView PatientRequestStatus;
        /// <summary>
        /// Host activity, captured in OnViewCreated; the click handler, the dialog and
        /// OnDestroyView all use it, so they rely on that method having run.
        /// </summary>
        MainActivity _thisActivity;
        bool IsBufferTime = false;
        bool IsCurrentTime = false;
        bool IsExcedTime = false;

        /// <summary>
        /// BindingInflate inflates the layout with MvvmCross bindings bound to the ViewModel; with
        /// a null parent the view is not attached here.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.layout_patientappointment_summary, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (this.Activity as MainActivity).SetCustomTitle("Appointment Summary");
            _thisActivity = this.Activity as MainActivity;
            AppointmentName = view.FindViewById<TextView>(Resource.Id.txtAppointmentType);
            Practice = view.FindViewById<TextView>(Resource.Id.txtAppointmentPracticeLocation);
            Address = view.FindViewById<TextView>(Resource.Id.txtAppointmentAddress);
            Provider = view.FindViewById<TextView>(Resource.Id.txtAppointmentProvider);
            ScheduleDate = view.FindViewById<TextView>(Resource.Id.txtAppointmentDate);
            ScheduleTime = view.FindViewById<TextView>(Resource.Id.txtAppointmentTime);
            Status = view.FindViewById<TextView>(Resource.Id.txtAppointmentStatus);
            AppointmentVideoChatBtn = view.FindViewById<TextView>(Resource.Id.txt_request_video_chat);

            ProviderName = view.FindViewById<TextView>(Resource.Id.txtProviderName);

            PatientReasonForAppointment = view.FindViewById<TextView>(Resource.Id.txtPatientReasonForAppoment);
            PatientAddress = view.FindViewById<TextView>(Resource.Id.txtPatientAddress);
            PatientTimeSlots = view.FindViewById<TextView>(Resource.Id.txtPatientTimeSlots);
            PatientBodyPart = view.FindViewById<TextView>(Resource.Id.txtPatientBodyPart);
            PatientRequestStatus = view.FindViewById<TextView>(Resource.Id.txtPatientRequestStatus);

            // Both layouts are looked up, but only one is made visible below; the other keeps its
            // visibility from the layout file.
            var rlEpisodeAppointment = view.FindViewById<RelativeLayout>(Resource.Id.layout_episodeappointmen);
            var rlPatientAppointment = view.FindViewById<RelativeLayout>(Resource.Id.layout_patientappointmen);
            // A failure while filling fields goes to PostException; fields already set keep their
            // values.
            try
            {
                // A non-null EpisodeAppointmentRequest selects the episode layout. Otherwise
                // AppointmentPendingRequest is read, and if it is null the resulting exception is
                // caught below.
                if (ViewModel.EpisodeAppointmentRequest != null)
                {
                    rlEpisodeAppointment.Visibility = Android.Views.ViewStates.Visible;
                    // Appointment Type
                    AppointmentName.Text = string.IsNullOrEmpty(ViewModel.EpisodeAppointmentRequest.AppointmentTypeName) ? "-NA-" : ViewModel.EpisodeAppointmentRequest.AppointmentTypeName;
                    //Practice Name
                    var _practicename = string.IsNullOrEmpty(ViewModel.EpisodeAppointmentRequest.PracticeName) ? "-NA-" : ViewModel.EpisodeAppointmentRequest.PracticeName;
                    //practice location
                    var _locationname = string.IsNullOrEmpty(ViewModel.EpisodeAppointmentRequest.LocationName) ? "-NA-" : ViewModel.EpisodeAppointmentRequest.LocationName;
                    // Example: practice "Clinic" with an empty location name gives "Clinic ,
                    // -NA-".
                    Practice.Text = _practicename + " ,   " + _locationname;
                    // address
                    Address.Text = string.IsNullOrEmpty(ViewModel.EpisodeAppointmentRequest.LocationAddress) ? "-NA-" : ViewModel.EpisodeAppointmentRequest.LocationAddress;
                    // provider
                    Provider.Text = string.IsNullOrEmpty(ViewModel.EpisodeAppointmentRequest.ProviderName) ? "-NA-" : ViewModel.EpisodeAppointmentRequest.ProviderName;
                    // date
                    if (ViewModel.EpisodeAppointmentRequest.ApoointmentDate != null)
                    {
                        // Format is two-digit month, two-digit day and four-digit year, separated
                        // by slashes.
                        ScheduleDate.Text = ViewModel.EpisodeAppointmentRequest.ApoointmentDate != null ? ViewModel.EpisodeAppointmentRequest.ApoointmentDate?.ToString("MM/dd/yyyy") : null;
                    }
                    else
                    {
                        ScheduleDate.Text = "-NA-";
                    }
                    // time
                    var _StartTime = ViewModel.EpisodeAppointmentRequest.AppointmentStartTime;
                    // Start and end times are joined with a dash, e.g. "9:05 AM - 9:35 AM"; the
                    // AM/PM text comes from the current culture.
                    ScheduleTime.Text = ViewModel.EpisodeAppointmentRequest.AppointmentStartTime.ToString("h:mm tt") + " - " + ViewModel.EpisodeAppointmentRequest.AppointmentEndTime.ToString("h:mm tt");
                    // status
                    Status.Text = string.IsNullOrEmpty(ViewModel.EpisodeAppointmentRequest.StatusesName) ? "-NA-" : ViewModel.EpisodeAppointmentRequest.StatusesName;



                    #region Videochat
                    if (ViewModel.EpisodeAppointmentRequest.ApoointmentDate != null)
                    {
                        var date = ViewModel.EpisodeAppointmentRequest.ApoointmentDate?.ToString("yyyy/MM/dd");
                    }

                    // show videochat
                    if (ViewModel.EpisodeAppointmentRequest.IsVideoCallEnabled)
                    {
                        // The button is shown and its click is routed through a SingleClick
                        // wrapper to AppointmentVideoChatBtn_Click.
                        AppointmentVideoChatBtn.Visibility = ViewStates.Visible;
                        AppointmentVideoChatBtn.Click += new SingleClick(AppointmentVideoChatBtn_Click).Click;
                    }
                    else
                    {
                        // Gone also removes the button's space from the layout.
                        AppointmentVideoChatBtn.Visibility = ViewStates.Gone;
                    }
                    #endregion
                }
                else
                {
                    rlPatientAppointment.Visibility = Android.Views.ViewStates.Visible;
                    ProviderName.Text = string.IsNullOrEmpty(ViewModel.AppointmentPendingRequest.ProviderName) ? "-NA-" : ViewModel.AppointmentPendingRequest.ProviderName;


                    // For CallMyOffice the address field shows the enum member's name, because
                    // converting the enum to a string gives its name instead of the location.
                    if (ViewModel.AppointmentPendingRequest.GeneralAppointmentType == (int)GeneralAppointmentTypes.CallMyOffice)
                        PatientAddress.Text = (GeneralAppointmentTypes)ViewModel.AppointmentPendingRequest.GeneralAppointmentType + "";
                    else
                        PatientAddress.Text = string.IsNullOrEmpty(ViewModel.AppointmentPendingRequest.LocationName) ? "-NA-" : ViewModel.AppointmentPendingRequest.LocationName;

                    // Declared outside the loop and reset for each slot, so a slot never reuses
                    // values from the one before it.
                    DateTime? startdate = null, enddate = null;
                    string datetimestring = null;

                    if (!string.IsNullOrEmpty(ViewModel.AppointmentPendingRequest.TimeSlots))
                    {
                        // Expected format is "start,end~start,end~...". Each date is parsed with
                        // DateTime.Parse under the current culture. Unparsable text throws
                        // FormatException, which the outer catch handles, leaving the slot text
                        // unchanged.
                        var split = (ViewModel.AppointmentPendingRequest.TimeSlots.Split('~')).ToArray();
                        foreach (var data in split)
                        {
                            var splitdata = data.Split(',');
                            startdate = null;
                            enddate = null;
                            if (!string.IsNullOrEmpty(splitdata[0]))
                            {
                                startdate = DateTime.Parse(splitdata[0]);
                            }

                            // A slot with no comma or an empty end part gets no end date and is
                            // skipped below.
                            if ((splitdata.Length > 1) && (!string.IsNullOrEmpty(splitdata[1])))
                            {
                                enddate = DateTime.Parse(splitdata[1]);
                            }

                            if (startdate != null && enddate != null)
                            {
                                // Each complete slot adds a line such as "<short date> 9:00 AM to
                                // 9:30 AM\n"; two complete slots give two lines.
                                datetimestring = datetimestring + startdate.Value.ToShortDateString() + " " + startdate.Value.ToString("h:mm tt") + " to " + enddate.Value.ToString("h:mm tt") + "\n";
                            }

                        }
                        // When called from the UI thread, as OnViewCreated is, RunOnUiThread runs
                        // the action immediately.
                        Activity.RunOnUiThread(() =>
                        {
                            if (!string.IsNullOrEmpty(datetimestring))
                            {
                                // Drops the trailing "\n" left by the last slot.
                                datetimestring = datetimestring.Substring(0, datetimestring.Length - 1);
                                PatientTimeSlots.Text = datetimestring;
                            }
                            else
                            {
                                // Shown when TimeSlots is non-empty but no slot had both a start
                                // and an end.
                                PatientTimeSlots.Text = "-NA-";
                            }
                        });
                    }
                    else
                    {
                        PatientTimeSlots.Text = "-NA-";
                    }

                    PatientReasonForAppointment.Text = string.IsNullOrEmpty(ViewModel.AppointmentPendingRequest.ChiefComplaint) ? "-NA-" : ViewModel.AppointmentPendingRequest.ChiefComplaint;
                    PatientBodyPart.Text = string.IsNullOrEmpty(ViewModel.AppointmentPendingRequest.BodyPartsName) ? "-NA-" : ViewModel.AppointmentPendingRequest.BodyPartsName;
                    PatientRequestStatus.Text = string.IsNullOrEmpty(ViewModel.AppointmentPendingRequest.AppointmentStatusesName) ? "-NA-" : ViewModel.AppointmentPendingRequest.AppointmentStatusesName;

                    // The filter view is shown only on the pending-request path; OnDestroyView
                    // hides it again.
                    _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;

                }

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        //video call
        void AppointmentVideoChatBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (_thisActivity.CheckVideoCallPermissions())
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                            await ViewModel.NavigateToVideoChat();
                        }
                        catch (Exception ex)
                        {
                            ViewModel.PostException(ex);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /*alert dialog*/
        private void ShowAlertDialog(string alertMessage)
        {
            // Shows an "Info" dialog on the UI thread that back press and outside touches cannot
            // dismiss, so only the Ok button closes it.
            try
            {
                _thisActivity.RunOnUiThread(() =>
                               {
                                   var builder = new AlertDialog.Builder(_thisActivity);
                                   var alert = builder.Create();
                                   alert.SetTitle("Info");
                                   alert.SetCancelable(false);
                                   alert.SetCanceledOnTouchOutside(false);
                                   alert.SetMessage(alertMessage);
                                   alert.SetIcon(Resource.Drawable.ydrs);
                                   alert.SetButton("Ok", (c, ev) =>
                                   {
                                       alert.Dismiss();
                                   });
                                   alert.Show();
                               });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Resets the shared Common.IsPdfDocumentLoaded flag and hides the filter view shown during
        /// OnViewCreated.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Common.IsPdfDocumentLoaded = false;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
    }
}
