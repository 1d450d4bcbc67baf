/*
 * Shows a non-cancelable dialog during a video call for rescheduling the patient's appointment. It
 * fills read-only patient details from the shared VideoChatViewModel and builds start and end time
 * spinners from its AppointmentTimeSlots. Picking a start time rebuilds the end list to the slots
 * with a higher Id, and both picks are kept in startvalue and endvalue and copied back to the view
 * model. "Now" validates the date, times and reason, posts the new range behind a loading dialog,
 * and on success finishes the call activity and navigates away. "Later" posts without any of those
 * inputs.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;


namespace Dratador.Mobile.Droid.Views.VideoCall
{
    /// <summary>
    /// Relies on the view model and activity passed to the constructor for its data, for UI-thread
    /// dispatch and for finishing the call once a reschedule succeeds.
    /// </summary>
    public class VideoCallPatientRescheduleDialog : Android.Support.V4.App.DialogFragment
    {
        VideoChatViewModel _videoChatViewModel;
        VideoCallActivity _videoCallActivity;
        /// <summary>
        /// Holds FromAppointmentTimeSlotsNames when the view model provides it. It stays null
        /// otherwise, and DateChange then leaves the start spinner as it was.
        /// </summary>
        List<string> StartTimeSlotNames;
        List<string> EndTimeSlotNames;
        /// <summary>
        /// Hold the text of the selected spinner items. Each is appended to the chosen date to form
        /// the start and end strings that are posted.
        /// </summary>
        public string startvalue;
        public string endvalue;
        ArrayAdapter<string> endadapter2;
        TextView patientName;
        TextView patientDob;
        TextView patirntAppointmentType;
        TextView patientGender;
        EditText preferedDate;
        EditText rescheduleReason;
        Spinner startTime;
        Spinner endTime;
        Button appointmentRescheduleNow;
        Button appointmentRescheduleLater;
        public AlertDialog VideocallProgressBar;
        /// <summary>
        /// Stays false until the first start-time selection is handled. While it is false, the
        /// existing appointment start and end times are preselected. It is set to true inside
        /// StartTimeSlot_ItemSelected, and only when AppointmentEndTime is non-empty.
        /// </summary>
        public bool FirstTimeEventTrigger = false;

        int Day;
        int Month;
        int Year;

        /// <summary>
        /// The current time rounded up to a quarter hour, in "hh:mm tt" form. DateChange matches it
        /// against slot StandardTime values to find today's first offered slot.
        /// </summary>
        string TodayDateTime;

        public VideoCallPatientRescheduleDialog(VideoChatViewModel videoChatViewModel, VideoCallActivity videoCallActivity)
        {
            _videoChatViewModel = videoChatViewModel;
            _videoCallActivity = videoCallActivity;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style is set here so it is in place before the fragment creates its dialog.
            SetStyle(StyleNormal, 2131690002);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.dialog_patient_reschedule, container, false);
            // Back presses and outside taps are ignored, so the dialog leaves only through the
            // button handlers.
            Dialog.SetCancelable(false);
            Dialog.SetCanceledOnTouchOutside(false);
            // Built up front so the reschedule-now flow can show it. That flow rebuilds it if it
            // is still null.
            LoadProgressBar();

            // Each patient detail field falls back to "-NA-" when the view model value is null or
            // empty.
            patientName = view.FindViewById<TextView>(Resource.Id.patientname);
            if (!string.IsNullOrEmpty(_videoChatViewModel.DisplayName))
            {
                patientName.Text = _videoChatViewModel.DisplayName;
            }
            else
            {
                patientName.Text = "-NA-";
            }

            patientDob = view.FindViewById<TextView>(Resource.Id.dob);
            if (!string.IsNullOrEmpty(_videoChatViewModel.DOB))
            {
                patientDob.Text = _videoChatViewModel.DOB;
            }
            else
            {
                patientDob.Text = "-NA-";
            }

            patirntAppointmentType = view.FindViewById<TextView>(Resource.Id.patientappointmenttype);
            if (!string.IsNullOrEmpty(_videoChatViewModel.AppointmentType))
            {
                patirntAppointmentType.Text = _videoChatViewModel.AppointmentType;
            }
            else
            {
                patirntAppointmentType.Text = "-NA-";
            }

            patientGender = view.FindViewById<TextView>(Resource.Id.patientgender);
            if (!string.IsNullOrEmpty(_videoChatViewModel.Gender))
            {
                patientGender.Text = _videoChatViewModel.Gender;
            }
            else
            {
                patientGender.Text = "-NA-";
            }

            preferedDate = view.FindViewById<EditText>(Resource.Id.pickdate);

            // Not focusable, so no keyboard opens. The text changes only through the date picker,
            // and validation treats "-NA-" as no date chosen.
            preferedDate.Focusable = false;

            if (!string.IsNullOrEmpty(_videoChatViewModel.AppointmentDate))
            {
                 preferedDate.Text = _videoChatViewModel.AppointmentDate;
            }
            else
            {
                preferedDate.Text = "-NA-";
            }            

            startTime = view.FindViewById<Spinner>(Resource.Id.starttimespinner);
            endTime = view.FindViewById<Spinner>(Resource.Id.endtimespinner);
            appointmentRescheduleNow = view.FindViewById<Button>(Resource.Id.reschedulenow);
            appointmentRescheduleLater = view.FindViewById<Button>(Resource.Id.reschedulelater);
            rescheduleReason = view.FindViewById<EditText>(Resource.Id.reschedulereason);

            if (_videoChatViewModel.FromAppointmentTimeSlotsNames != null)
            {
                StartTimeSlotNames = _videoChatViewModel.FromAppointmentTimeSlotsNames;
            }
            // Fills the start spinner on the UI thread. The existing start time is preselected
            // only on first use, when both an AppointmentStartTime is present and
            // FirstTimeEventTrigger is still false.
            _videoCallActivity.RunOnUiThread(() =>
            {
                if (!string.IsNullOrEmpty(_videoChatViewModel.AppointmentStartTime) && !FirstTimeEventTrigger)
                {                    
                    // Finds the slot whose StandardTime matches the appointment start, ignoring
                    // case. For example, if "10:30 am" matches the slot with Id 7, only slots with
                    // Id 7 and above are offered. If nothing matches, FirstOrDefault yields the
                    // default Id, and the filter keeps every slot at or above it.
                    var starttimeSelectedSpinnerTimeSlotId = _videoChatViewModel.AppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentStartTime.ToUpper())
                                        .Select(s => s.Id).FirstOrDefault();
                    var selectedStartTimeSlot = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= starttimeSelectedSpinnerTimeSlotId).ToList();
                    var startNames = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= starttimeSelectedSpinnerTimeSlotId).Select(g => g.StandardTime).ToList();
                    var startadapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, startNames);
                    startadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    startTime.Adapter = startadapter;

                    var selectedStartSpinnerTimeSlot = selectedStartTimeSlot.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentStartTime.ToUpper())
                                        .Select(s => s.Id).FirstOrDefault();

                    // When the slots are in ascending Id order, the matching slot is the first
                    // entry, so the selection lands on index 0.
                    var index = selectedStartTimeSlot.FindIndex(i => i.Id == selectedStartSpinnerTimeSlot);
                    startTime.SetSelection(index);                    
                }
                else
                {
                    // Without an appointment start, or once the flag is set, the full start list
                    // is shown and nothing is preselected.
                    var startadapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, StartTimeSlotNames);
                    startadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    startTime.Adapter = startadapter;
                }

                
                startTime.ItemSelected -= (spinnerSender, ItemSelectedEvg) =>
                {
                    StartTimeSlot_ItemSelected(spinnerSender, ItemSelectedEvg, StartTimeSlotNames);
                };

                // Every start selection is routed to StartTimeSlot_ItemSelected. This includes the
                // one Android raises after an adapter is set, which is what builds the end spinner
                // at first.
                startTime.ItemSelected += (spinnerSender, ItemSelectedEvg) =>
                {
                    StartTimeSlot_ItemSelected(spinnerSender, ItemSelectedEvg, StartTimeSlotNames);
                };

            });

            preferedDate.Click += new SingleClick(PreferedDate_Click).Click;
            appointmentRescheduleNow.Click += new SingleClick(AppointmentRescheduleNow_ClickAsync).Click;
            appointmentRescheduleLater.Click += new SingleClick(AppointmentRescheduleLater_Click).Click;

            // Computes TodayDateTime before any date pick can reach DateChange.
            GetDeviceDateTime();

            return view;
        }

        /// <summary>
        /// Builds the non-cancelable loading modal but does not show it. The reschedule-now flow
        /// shows it and dismisses it.
        /// </summary>
        public void LoadProgressBar()
        {
            var spinnerBuilder = new AlertDialog.Builder(Activity);
            spinnerBuilder.SetCancelable(false);
            spinnerBuilder.SetView(Resource.Layout.LoadingModal);
            VideocallProgressBar = spinnerBuilder.Create();
        }

        /// <summary>
        /// Runs on a background task. When PostRescheduleAppointmentLater returns true, it finishes
        /// the call activity, closes the dialog and navigates to the telemedicine or schedule
        /// screen, based on Common.IsVideoCallFromTelemedicine. When it returns false, a toast is
        /// shown on the UI thread. Exceptions are passed to PostException.
        /// </summary>
        async void AppointmentRescheduleLater_Click(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(async () =>
                {
                    if (await _videoChatViewModel.PostRescheduleAppointmentLater())
                    {
                        _videoCallActivity.Finish();
                            Dismiss();
                        if (Common.IsVideoCallFromTelemedicine)
                        {
                            await _videoChatViewModel._mvxNavigationService.Navigate<TeleMedicineViewModel>();
                        }
                        else
                        {
                            await _videoChatViewModel._mvxNavigationService.Navigate<ScheduleViewModel>();
                        }
                    }
                    else
                    {
                        _videoCallActivity.RunOnUiThread(() => {
                        Toast.MakeText(Context, "Appointment was not saved", ToastLength.Long).Show();
                    });
                    }
                    
                });
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// All of the work runs inside one background task, which is awaited below so its
        /// exceptions reach the catch block. If validation fails, the task just ends after the
        /// toast that ValidateForRescheduleAppointment shows.
        /// </summary>
        async void AppointmentRescheduleNow_ClickAsync(object sender, EventArgs e)
        {
            var task = Task.Run(async () =>
            {
                if (await ValidateForRescheduleAppointment())
                {
                    var date = preferedDate.Text;
                    // Builds strings such as "<date> 10:30 AM" for the start and "<date> 11:00 AM"
                    // for the end, using the chosen spinner texts.
                    var startdate = date + " " + startvalue;
                    // A prefilled date in slash form, such as mm/dd/yyyy, becomes mm-dd-yyyy. Both
                    // sources then yield the dash-separated form that the picker writes.
                    startdate = startdate.Replace("/", "-");
                    var enddate = date + " " + endvalue;
                    enddate = enddate.Replace("/", "-");
                    var reason = rescheduleReason.Text;

                    // Rebuilds the modal if it was never created, so Show below has a dialog to
                    // act on.
                    if (VideocallProgressBar == null)
                        LoadProgressBar();
                    _videoCallActivity.RunOnUiThread(() => {
                        VideocallProgressBar.Show();
                    });
                    // On success, the loading modal is hidden on the UI thread before the call
                    // activity finishes, and the same navigation choice is made as in the "later"
                    // flow.
                    if (await _videoChatViewModel.PostRescheduleAppointment(startdate, enddate, reason))
                    {
                        _videoCallActivity.RunOnUiThread(() => {
                            if (VideocallProgressBar != null && VideocallProgressBar.IsShowing)
                            {
                                VideocallProgressBar.Dismiss();
                            }
                        });
                        _videoCallActivity.Finish();
                        Dialog.Dismiss();
                        if (Common.IsVideoCallFromTelemedicine)
                        {
                            await _videoChatViewModel._mvxNavigationService.Navigate<TeleMedicineViewModel>();
                        }
                        else
                        {
                            await _videoChatViewModel._mvxNavigationService.Navigate<ScheduleViewModel>();
                        }
                    }
                    else
                    {
                        // A false result hides the loading modal and tells the user nothing was
                        // saved. The dialog stays open so the user can try again.
                        _videoCallActivity.RunOnUiThread(() => {
                            if (VideocallProgressBar != null && VideocallProgressBar.IsShowing)
                            {
                                VideocallProgressBar.Dismiss();
                            }
                            Toast.MakeText(Context, "Appointment was not saved", ToastLength.Long).Show();
                        });
                    }
                }
            });
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                // Any exception from the task hides the modal and shows the same toast as a false
                // result, and is then passed to PostException.
                _videoCallActivity.RunOnUiThread(() => {
                    if (VideocallProgressBar != null && VideocallProgressBar.IsShowing)
                    {
                        VideocallProgressBar.Dismiss();
                    }
                    Toast.MakeText(Context, "Appointment was not saved", ToastLength.Long).Show();
                });
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Checks run in order: date, then times, then reason. The first one that fails shows its
        /// toast on the UI thread and returns false. Nothing is awaited, so the method completes
        /// synchronously.
        /// </summary>
        public async Task<bool> ValidateForRescheduleAppointment()
        {
            if (preferedDate == null || string.IsNullOrEmpty(preferedDate.Text) || preferedDate.Text == "-NA-")
            {
                _videoCallActivity.RunOnUiThread(() => {
                    Toast.MakeText(Context, "Please enter the date", ToastLength.Long).Show();
                });
                
                return false;
            }
            // "End Time" is the placeholder inserted at index 0 of the end list. Until a real end
            // slot is picked, endvalue holds the placeholder and this check fails.
            if (string.IsNullOrEmpty(startvalue) || string.IsNullOrEmpty(endvalue) || startvalue.Trim().Equals("Start Time") || endvalue.Trim().Equals("End Time"))
            {
                _videoCallActivity.RunOnUiThread(() => {
                    Toast.MakeText(Context, "Please enter the starttime and endtime", ToastLength.Long).Show();
                });
                
                return false;
            }
            if (string.IsNullOrEmpty(rescheduleReason.Text))
            {
                _videoCallActivity.RunOnUiThread(() => {
                    Toast.MakeText(Context, "Please enter the reason for reschedule", ToastLength.Long).Show();
                });
                
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rounds the current minute up to the next quarter hour. For example, 10:07 becomes 10:15
        /// and 10:46 becomes 11:00. Minute 0 matches no branch, so 10:00 stays 10:00. At 23:50 the
        /// hour becomes 24, and the time is formatted as "12:00 AM". Exceptions are passed to
        /// PostException.
        /// </summary>
        public void GetDeviceDateTime()
        {
            try
            {
                var defaultDate = new DateTime();
                Day = defaultDate.Day;
                Month = defaultDate.Month;
                Year = defaultDate.Year;
                int currHour = DateTime.Now.Hour;
                int currMin = 0;

                if (DateTime.Now.Minute > 0 && DateTime.Now.Minute <= 15)
                {
                    currMin = 15;
                    currHour = DateTime.Now.Hour;
                }
                else if (DateTime.Now.Minute > 15 && DateTime.Now.Minute <= 30)
                {
                    currMin = 30;
                    currHour = DateTime.Now.Hour;
                }
                else if (DateTime.Now.Minute > 30 && DateTime.Now.Minute <= 45)
                {
                    currMin = 45;
                    currHour = DateTime.Now.Hour;
                }
                else if (DateTime.Now.Minute > 45)
                {
                    currMin = 00;
                    currHour = DateTime.Now.Hour + 1;
                }

                // The "hh:mm tt" format has to line up with the slot StandardTime text, because
                // DateChange looks the slot up by case-insensitive string equality.
                TodayDateTime = DateTime.Today.AddHours(currHour).AddMinutes(currMin).ToString("hh:mm tt");
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Opens the custom picker with past dates disabled. Its callback writes the date as
        /// MM-dd-yyyy using invariant culture, then rebuilds the start spinner for that date.
        /// </summary>
        void PreferedDate_Click(object sender, EventArgs e)
        {
            try
            {
                var fragment = CustomDatePicker.NewInstance(delegate (DateTime time)
                {
                    preferedDate.Text = time.ToString("MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateChange(time);
                });

                fragment.IsPreviousDateEnable = false;
                fragment.Show(FragmentManager, CustomDatePicker.TAG);
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);

            }
        }

        /// <summary>
        /// Does nothing unless there are time slots and StartTimeSlotNames is set. A date after
        /// today shows the full start list. Today shows only the slots from TodayDateTime onward.
        /// For example, at 14:20 the list starts at "02:30 PM", and that slot is selected.
        /// </summary>
        public void DateChange(DateTime tomorrowDate)
        {
            if (_videoChatViewModel.AppointmentTimeSlots != null && _videoChatViewModel.AppointmentTimeSlots.Count > 0)
            {
                if (StartTimeSlotNames != null)
                {
                    if (tomorrowDate.Date > DateTime.Now.Date)
                    {
                        var adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, StartTimeSlotNames);
                        adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        startTime.Adapter = adapter;
                    }
                    else
                    {
                        var FirstSelectedSpinnerTimeSlotId = _videoChatViewModel.AppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == TodayDateTime.ToUpper())
                                                            .Select(s => s.Id).FirstOrDefault();

                        var FirstSelectedSpinnerTimeSlot = _videoChatViewModel.AppointmentTimeSlots
                                                    .Where(g => g.Id >= FirstSelectedSpinnerTimeSlotId)
                                                    .ToList();

                        var Firstnames = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= FirstSelectedSpinnerTimeSlotId).Select(g => g.StandardTime).ToList();
                        var firstadapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, Firstnames);
                        firstadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        startTime.Adapter = firstadapter;

                        var selectedRecentSpinnerTimeSlot = FirstSelectedSpinnerTimeSlot.Where(a => a.StandardTime.ToUpper() == TodayDateTime.ToUpper())
                                            .Select(s => s.Id).FirstOrDefault();

                        // As with the appointment start, the match is at index 0 when the slots
                        // are in ascending Id order.
                        var index = FirstSelectedSpinnerTimeSlot.FindIndex(i => i.Id == selectedRecentSpinnerTimeSlot);
                        startTime.SetSelection(index);
                    }
                }
                
            }
        }

        /// <summary>
        /// Records the chosen start in the view model and in startvalue, then rebuilds the end list
        /// from slots with a strictly greater Id. For example, if "10:30 AM" has Id 7, the end list
        /// is "End Time" followed by the slots from Id 8 onward. A new adapter resets any earlier
        /// end pick.
        /// </summary>
        void StartTimeSlot_ItemSelected(object spinnerSender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<string> startTimeSlotNames)
        {
            var spinner = spinnerSender as Spinner;

            _videoChatViewModel.FromAppointmentTimeSlotName = spinner.SelectedItem.ToString();
            startvalue = spinner.SelectedItem.ToString();

            var FromAppointmentTimeTypeId = _videoChatViewModel.AppointmentTimeSlots.Where(p => p.StandardTime.ToUpper() == startvalue.ToUpper())
                                                .Select(s => Convert.ToInt32(s.Id)).FirstOrDefault();

            EndTimeSlotNames = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id > FromAppointmentTimeTypeId).Select(g => g.StandardTime).ToList();
            EndTimeSlotNames.Insert(0, "End Time");
            endadapter2 = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, EndTimeSlotNames);
            endadapter2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            endTime.Adapter = endadapter2;
            // On the first start selection only, when the appointment has an end time, this
            // replaces the list just built. The new list starts at that end time, has no
            // placeholder, and preselects the end time. The flag is then set, so later start
            // changes get the placeholder list.
            if (!string.IsNullOrEmpty(_videoChatViewModel.AppointmentEndTime) && !FirstTimeEventTrigger)
            {
                FirstTimeEventTrigger = true;
                var endtimeSelectedSpinnerTimeSlotId = _videoChatViewModel.AppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentEndTime.ToUpper())
                                    .Select(s => s.Id).FirstOrDefault();
                var selectedEndTimeSlot = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= endtimeSelectedSpinnerTimeSlotId).ToList();
                var endNames = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= endtimeSelectedSpinnerTimeSlotId).Select(g => g.StandardTime).ToList();
                var endadapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, endNames);
                endadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                endTime.Adapter = endadapter;

                var selectedendSpinnerTimeSlot = selectedEndTimeSlot.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentEndTime.ToUpper())
                                    .Select(s => s.Id).FirstOrDefault();

                var index = selectedEndTimeSlot.FindIndex(i => i.Id == selectedendSpinnerTimeSlot);
                // The matching end slot is the first entry when the slots are in ascending Id
                // order, so index 0 is selected.
                endTime.SetSelection(index);
            }

            
            // A named method is used so that removing it before adding actually detaches the
            // earlier subscription. This handler runs on every start selection, and the end
            // handler would otherwise pile up.
            endTime.ItemSelected -= EndTime_ItemSelectedHandler;
            endTime.ItemSelected += EndTime_ItemSelectedHandler;
        }

        /// <summary>
        /// Forwards end-spinner selections to EndTimeSlot_ItemSelected.
        /// </summary>
        private void EndTime_ItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            EndTimeSlot_ItemSelected(sender, e, StartTimeSlotNames);
        }

        /// <summary>
        /// Stores the chosen end text in the view model and in endvalue. Choosing the "End Time"
        /// placeholder stores it too, and validation rejects it.
        /// </summary>
        void EndTimeSlot_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<string> startTimeSlotNames)
        {
            var spinner = sender as Spinner;

            _videoChatViewModel.ToAppointmentTimeSlotName = spinner.SelectedItem.ToString();

            endvalue = spinner.SelectedItem.ToString();
        }
    }
}
