/*
 * Shows a follow-up appointment form over the video call that the user cannot dismiss. The form is
 * filled from VideoChatViewModel, and the user's choices are written back into it. OnCreateView
 * shows the patient details and loads appointment types and practice locations in the background,
 * then fills their spinners on the UI thread. Choosing a location fetches that location's
 * providers and rebuilds the provider spinner. The start-time choice rebuilds the end-time list,
 * and picking today's date limits start times to the next quarter hour or later. Submit joins the
 * date and the start time, posts the appointment and, when the post succeeds, closes the call and
 * navigates away, which Cancel does at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    public class VideoCallTelemedicineFupDialogFragment : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Source of the patient details, the lookup lists and the saved selections, and the target
        /// for every choice made in the form.
        /// </summary>
        VideoChatViewModel _videoChatViewModel;
        /// <summary>
        /// Host activity, used to marshal work back to the UI thread, as the adapter context, and
        /// to close the call.
        /// </summary>
        VideoCallActivity _videoCallActivity;

        private Spinner startTime, endTime;
        EditText preferedDate, telemedicineFupReason;
        List<string> StartTimeSlotNames, EndTimeSlotNames;
        /// <summary>
        /// Text of the current start and end spinner items; Submit rejects the form while either is
        /// empty or still a "Start Time" / "End Time" placeholder.
        /// </summary>
        public string startvalue, endvalue;
        ArrayAdapter<string> endadapter2;
        /// <summary>
        /// Stays false until the first start-time selection has applied the saved end time, so the
        /// saved start and end times are only preselected once.
        /// </summary>
        public bool FirstTimeEventTrigger;
        int Day, Month, Year;
        /// <summary>
        /// Current time rounded up to the next quarter hour as "hh:mm tt", set by GetDeviceDateTime
        /// and matched against slot StandardTime in DateChange.
        /// </summary>
        string TodayDateTime;
        /// <summary>
        /// Progress dialog built by LoadProgressBar; it is not shown by this class.
        /// </summary>
        public AlertDialog VideocallProgressBar;
        private Spinner AppointmentTypeSpinner,PracticeLocationSpinner,ProviderSpinner;
        private Button submit, cancel;
        private TextView PatientName;
        private TextView PatientCaseTypeNumber;
        private TextView PatientAccountNumber;
        private TextView PatientCaseName;
        /// <summary>
        /// Set after the first provider list is shown, so the saved ProviderId is preselected only
        /// on that first load and not after later location changes.
        /// </summary>
        private bool IsProviderListLoadedFirstTime;
        public VideoCallTelemedicineFupDialogFragment(VideoChatViewModel videoChatViewModel, VideoCallActivity videoCallActivity)
        {
            _videoChatViewModel = videoChatViewModel;
            _videoCallActivity = videoCallActivity;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The style must be set in OnCreate, before the dialog and its view are created, for
            // the custom theme to apply.
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.CustomDialogTheme1);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.video_call_telemedicine_fup_dialog, container, false);
            // Back presses and taps outside do not close the dialog, so the user can leave only
            // through Submit or Cancel.
            this.Dialog.SetCancelable(false);
            this.Dialog.SetCanceledOnTouchOutside(false);

            startTime = view.FindViewById<Spinner>(Resource.Id.videocall_telemedicine_fup_start_times);
            endTime = view.FindViewById<Spinner>(Resource.Id.videocall_telemedicine_fup_end_times);
            AppointmentTypeSpinner = view.FindViewById<Spinner>(Resource.Id.videocall_telemedicine_fup_aapointment_type);
            PracticeLocationSpinner = view.FindViewById<Spinner>(Resource.Id.videocall_telemedicine_fup_aapointment_practice_locations);
            ProviderSpinner = view.FindViewById<Spinner>(Resource.Id.videocall_telemedicine_fup_aapointment_providers);
            submit = view.FindViewById<Button>(Resource.Id.vidoecall_telemedicine_fup_submit);
            cancel = view.FindViewById<Button>(Resource.Id.vidoecall_telemedicine_fup_cancel);

            PatientName = view.FindViewById<TextView>(Resource.Id.videocall_telemedicine_fup_client_name);
            PatientCaseTypeNumber = view.FindViewById<TextView>(Resource.Id.videocall_telemedicine_fup_casetypenumber);
            PatientAccountNumber = view.FindViewById<TextView>(Resource.Id.videocall_telemedicine_fup_accountnumber);
            PatientCaseName = view.FindViewById<TextView>(Resource.Id.videocall_telemedicine_fup_casename);

            // The patient fields are shown read-only from the view model as they are when the
            // dialog opens.
            PatientName.Text = _videoChatViewModel.DisplayName;
            PatientCaseTypeNumber.Text = _videoChatViewModel.CasetypeNumber;
            PatientAccountNumber.Text = _videoChatViewModel.Accountnumber;
            PatientCaseName.Text = _videoChatViewModel.CaseName;

            preferedDate = view.FindViewById<EditText>(Resource.Id.videocall_telemedicine_fup_prefered_date);
            // The date field takes no keyboard input; its text comes either from the view model or
            // from the date picker in PreferedDate_Click.
            preferedDate.Focusable = false;
            if (!String.IsNullOrEmpty(_videoChatViewModel.AppointmentDate))
                preferedDate.Text = _videoChatViewModel.AppointmentDate;
            else preferedDate.Text = "-NA-";
            // The lookups are awaited off the UI thread, and the spinners are only touched inside
            // RunOnUiThread; failures are reported through PostException and leave the spinners
            // empty.
            Task.Run(async () =>
            {
                try
                {
                    await _videoChatViewModel.LoadAppointmentData();
                    _videoCallActivity.RunOnUiThread(() =>
                    {
                        if (_videoChatViewModel.AppointmentTypes != null && _videoChatViewModel.AppointmentTypes.Count > 0)
                        {
                            List<string> AppointmentTypeNames = _videoChatViewModel.AppointmentTypes.Select(c => c.Name).ToList();


                            var appointmentTypesAdapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, AppointmentTypeNames);

                            appointmentTypesAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            // The "Select" placeholder at position 0 shifts every type one place,
                            // so list index i appears at spinner position i + 1.
                            appointmentTypesAdapter.Insert("Select", 0);
                            AppointmentTypeSpinner.Adapter = appointmentTypesAdapter;

                            if (_videoChatViewModel.AppointmentTypeId.HasValue)
                            {
                                // Example: if the saved type is at list index 2 it is selected at
                                // position 3. If it is not found, FindIndex returns -1 and the
                                // position is 0, the placeholder.
                                int index = _videoChatViewModel.AppointmentTypes.FindIndex(a => a.Id == _videoChatViewModel.AppointmentTypeId);
                                AppointmentTypeSpinner.SetSelection(index + 1);
                            }
                            // The lambdas passed to ItemSelected capture the lists as loaded here,
                            // and the handlers index into those lists with the same one-place
                            // offset.
                            AppointmentTypeSpinner.ItemSelected -= (spinnerSender, ItemSelectedEvg) => AppointmentTypeSpinner_ItemSelected(spinnerSender, ItemSelectedEvg, _videoChatViewModel.AppointmentTypes);
                            AppointmentTypeSpinner.ItemSelected += (spinnerSender, ItemSelectedEvg) => AppointmentTypeSpinner_ItemSelected(spinnerSender, ItemSelectedEvg, _videoChatViewModel.AppointmentTypes);
                        }

                        if (_videoChatViewModel.PracticeLocations != null && _videoChatViewModel.PracticeLocations.Count > 0)
                        {
                            List<string> LocationNames = _videoChatViewModel.PracticeLocations.Select(c => c.Name).ToList();
                            var practiceLocationsAdapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, LocationNames);

                            practiceLocationsAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            // The same placeholder offset as for appointment types applies, so
                            // PracticeLocationSpinner_ItemSelected subtracts one from the
                            // position.
                            practiceLocationsAdapter.Insert("Select", 0);
                            PracticeLocationSpinner.Adapter = practiceLocationsAdapter;

                            if (_videoChatViewModel.PracticeLocationId.HasValue)
                            {
                                // A saved location that is not in the list gives -1 + 1 = 0, which
                                // leaves "Select" chosen.
                                int index = _videoChatViewModel.PracticeLocations.FindIndex(a => a.PracticeLocationId == _videoChatViewModel.PracticeLocationId);
                                PracticeLocationSpinner.SetSelection(index + 1);
                            }
                            PracticeLocationSpinner.ItemSelected -= (spinnerSender, ItemSelectedEvg) => PracticeLocationSpinner_ItemSelected(spinnerSender, ItemSelectedEvg, _videoChatViewModel.PracticeLocations);
                            PracticeLocationSpinner.ItemSelected += (spinnerSender, ItemSelectedEvg) => PracticeLocationSpinner_ItemSelected(spinnerSender, ItemSelectedEvg, _videoChatViewModel.PracticeLocations);
                        }
                    });
                }
                catch (Exception ex)
                {
                    _videoChatViewModel.PostException(ex);
                }
            });
            // When the view model has no start-time names, StartTimeSlotNames keeps its previous
            // value.
            if (_videoChatViewModel.FromAppointmentTimeSlotsNames != null)
            {
                StartTimeSlotNames = _videoChatViewModel.FromAppointmentTimeSlotsNames;

            }
            _videoCallActivity.RunOnUiThread(() =>
            {
                // With a saved start time, the start list is cut to begin at that slot. Otherwise
                // the full list of names from the view model is used.
                if (!string.IsNullOrEmpty(_videoChatViewModel.AppointmentStartTime) && FirstTimeEventTrigger == false)
                {
                    // Slots are matched by StandardTime without regard to case. If nothing
                    // matches, FirstOrDefault gives the default id and the filter keeps every slot
                    // whose id is at least that value.
                    var starttimeSelectedSpinnerTimeSlotId = _videoChatViewModel.AppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentStartTime.ToUpper()).Select(s => s.Id).FirstOrDefault();
                    var lstAppointmentTimeSlots = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= starttimeSelectedSpinnerTimeSlotId).ToList();
                    List<string> startdropdownitems = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= starttimeSelectedSpinnerTimeSlotId).Select(g => g.StandardTime).ToList();

                    var adapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, startdropdownitems);
                    adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    startTime.Adapter = adapter;

                    var selectedStartSpinnerTimeSlot = lstAppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentStartTime.ToUpper()).Select(s => s.Id).FirstOrDefault();
                    // The index is looked up in the same filtered list that fed the adapter, so it
                    // lines up with the spinner positions.
                    var INDEX_NUM = lstAppointmentTimeSlots.FindIndex(i => i.Id == selectedStartSpinnerTimeSlot);
                    startTime.SetSelection(INDEX_NUM);
                }
                else
                {
                    var start2Adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, StartTimeSlotNames);
                    start2Adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    startTime.Adapter = start2Adapter;
                }

                // StartTimeSlot_ItemSelected rebuilds the end-time list every time a start time is
                // chosen.
                startTime.ItemSelected -= (spinnerSender, ItemSelectedEvg) => StartTimeSlot_ItemSelected(spinnerSender, ItemSelectedEvg, StartTimeSlotNames);
                startTime.ItemSelected += (spinnerSender, ItemSelectedEvg) => StartTimeSlot_ItemSelected(spinnerSender, ItemSelectedEvg, StartTimeSlotNames);
            });
            // Each button and the date field are wrapped in SingleClick before the handler is
            // attached.
            preferedDate.Click += new SingleClick(PreferedDate_Click).Click;
            submit.Click += new SingleClick(Submit_Click).Click;
            cancel.Click += new SingleClick(Cancel_Click).Click;
            // Computes TodayDateTime here so it is ready before the user can pick a date and reach
            // DateChange.
            GetDeviceDateTime();
            return view;
        }

        /// <summary>
        /// Leaves without saving: closes the call activity, then navigates to the telemedicine or
        /// schedule screen depending on Common.IsVideoCallFromTelemedicine.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (_videoCallActivity != null)
                {
                    _videoCallActivity.Finish();
                }
                if (Common.IsVideoCallFromTelemedicine)
                {
                    _videoChatViewModel._mvxNavigationService.Navigate<TeleMedicineViewModel>();
                }
                else
                {
                    _videoChatViewModel._mvxNavigationService.Navigate<ScheduleViewModel>();
                }
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        private void Submit_Click(object sender, EventArgs e)
        {
            try
            {
                // A date and both a real start and a real end time must be chosen. Otherwise a
                // toast asks for them and nothing is posted.
                if (preferedDate != null && (!string.IsNullOrEmpty(preferedDate.Text)) && !preferedDate.Text.Equals("-NA-") && !string.IsNullOrEmpty(startvalue) && !startvalue.Trim().Equals("Start Time") && !string.IsNullOrEmpty(endvalue) && !endvalue.Trim().Equals("End Time"))
                {
                    var appointmentTimeUpdated = startvalue;

                    // Only the start time goes into DateOfService. The end time reaches the view
                    // model through ToAppointmentTimeSlotName.
                    string dateOfService = preferedDate.Text + " " + appointmentTimeUpdated;
                    // The picker writes MM-dd-yyyy, and any slashes in a date taken from the view
                    // model become dashes, so the value reads "MM-dd-yyyy hh:mm tt" in both cases.
                    dateOfService = dateOfService.Replace("/", "-");
                    _videoChatViewModel.DateOfService = dateOfService;

                    Task.Run(async () =>
                    {
                        // IsNavigatedToBack is set before the post is awaited. The dialog stays
                        // open when PostQuickAppointment returns false.
                        _videoChatViewModel.IsNavigatedToBack = true;
                        if (await _videoChatViewModel.PostQuickAppointment())
                        {
                            _videoCallActivity.RunOnUiThread(() =>
                            {
                                // The activity is closed and navigation happens on the UI thread,
                                // with the same destination rule as Cancel_Click.
                                _videoCallActivity.Finish();
                                if (Common.IsVideoCallFromTelemedicine)
                                {
                                    _videoChatViewModel._mvxNavigationService.Navigate<TeleMedicineViewModel>();
                                }
                                else
                                {
                                    _videoChatViewModel._mvxNavigationService.Navigate<ScheduleViewModel>();
                                }
                            });
                        }
                    });
                }
                else
                {
                    Toast.MakeText(Context, "Please select Date and Time", ToastLength.Short).Show();
                }
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Maps a provider spinner position to a provider, allowing for the "Select" placeholder at
        /// position 0.
        /// </summary>
        private void ProviderSpinner_ItemSelected(object spinnerSender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<Provider> providers)
        {
            try
            {
                var spinner = spinnerSender as Spinner;
                var selectedIndex = spinner.SelectedItemPosition;
                int selectedId = 0;
                // Example: position 3 reads providers[2].MemberId. Position 0 resets ProviderId to
                // 0.
                if (selectedIndex > 0)
                {
                    selectedId = Convert.ToInt32(providers[selectedIndex - 1].MemberId);
                }
                else
                {
                    _videoChatViewModel.ProviderId = 0;
                }
                // ProviderId is only written when the selection differs from the stored id.
                if (_videoChatViewModel.ProviderId != selectedId)
                {
                    if (selectedIndex > 0)
                    {
                        _videoChatViewModel.ProviderId = Convert.ToInt32(providers[selectedIndex - 1].MemberId);
                    }
                }
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Stores the chosen location, then fetches that location's providers and rebuilds the
        /// provider spinner from the result.
        /// </summary>
        private void PracticeLocationSpinner_ItemSelected(object spinnerSender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<Location> practiceLocations)
        {
            try
            {
                Task.Run(async () =>
                {
                    try
                    {
                    var spinner = spinnerSender as Spinner;
                    var selectedIndex = spinner.SelectedItemPosition;
                    int selectedId = 0;
                    if (selectedIndex > 0)
                    {
                        // The placeholder offset applies here too: position n reads
                        // practiceLocations[n - 1], and position 0 clears PracticeLocationId to 0.
                        selectedId = Convert.ToInt32(practiceLocations[selectedIndex - 1].PracticeLocationId);
                    }
                    else
                    {
                        _videoChatViewModel.PracticeLocationId = 0;
                    }
                    if (_videoChatViewModel.PracticeLocationId != selectedId)
                    {
                        if (selectedIndex > 0)
                        {
                            _videoChatViewModel.PracticeLocationId = Convert.ToInt32(practiceLocations[selectedIndex - 1].PracticeLocationId);
                        }
                    }
                    // Providers are re-fetched even when the placeholder is chosen, so the
                    // provider list follows whatever PracticeLocationId now holds.
                    await _videoChatViewModel.GetPracticeLocationAssociatedProvider();



                    // The fetch runs off the UI thread, so the provider adapter is swapped only
                    // inside RunOnUiThread. An empty or null result leaves the old provider list
                    // in place.
                    _videoCallActivity.RunOnUiThread(() =>
                    {
                        if (_videoChatViewModel.Providers != null && _videoChatViewModel.Providers.Count > 0)
                        {
                            List<string> ProvidersNames = _videoChatViewModel.Providers.Select(c => c.Displayname).ToList();
                            var providersAdapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, ProvidersNames);

                            providersAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            providersAdapter.Insert("Select", 0);
                            ProviderSpinner.Adapter = providersAdapter;

                            if (!IsProviderListLoadedFirstTime)
                            {
                                // The saved provider is applied on the first load only. Later
                                // location changes show the new list without reselecting it.
                                if (_videoChatViewModel.ProviderId.HasValue)
                                {
                                    int index = _videoChatViewModel.Providers.FindIndex(a => a.MemberId == _videoChatViewModel.ProviderId);
                                    ProviderSpinner.SetSelection(index + 1);
                                }
                                IsProviderListLoadedFirstTime = true;
                            }


                            // A method group is removed before it is added back, so rebuilding the
                            // list leaves exactly one provider handler attached.
                            ProviderSpinner.ItemSelected -= ProviderSpinner_ItemSelectedHandler;
                            ProviderSpinner.ItemSelected += ProviderSpinner_ItemSelectedHandler;
                        }
                    });
                    }
                    catch (Exception innerEx)
                    {
                        _videoChatViewModel.PostException(innerEx);
                    }
                });
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Maps an appointment-type position to a type id, in the same way as the provider handler:
        /// position 0 clears AppointmentTypeId to 0, and position n takes appointmentTypes[n - 1].
        /// </summary>
        private void AppointmentTypeSpinner_ItemSelected(object spinnerSender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<Core.Model.AppointmentType> appointmentTypes)
        {
            try
            {
                var spinner = spinnerSender as Spinner;
                var selectedIndex = spinner.SelectedItemPosition;
                int selectedId = 0;
                if (selectedIndex != 0)
                {
                    selectedId = Convert.ToInt32(appointmentTypes[selectedIndex - 1].Id);
                }
                else
                {
                    _videoChatViewModel.AppointmentTypeId = 0;
                }
                if (_videoChatViewModel.AppointmentTypeId != selectedId)
                {
                    if (selectedIndex > 0)
                    {
                        _videoChatViewModel.AppointmentTypeId = Convert.ToInt32(appointmentTypes[selectedIndex - 1].Id);
                    }
                }
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Rounds the current time up to the next quarter hour and stores it in TodayDateTime for
        /// DateChange.
        /// </summary>
        public void GetDeviceDateTime()
        {
            try
            {
                DateTime dateTime = new DateTime();
                Day = dateTime.Day;
                Month = dateTime.Month;
                Year = dateTime.Year;
                int hh = DateTime.Now.Hour, mm = 0;

                // Minutes 1 to 15 give :15, 16 to 30 give :30 and 31 to 45 give :45. Minute 0
                // keeps the hour as it is, with mm left at 0.
                if (DateTime.Now.Minute > 0 && DateTime.Now.Minute <= 15)
                {
                    mm = 15;
                    hh = DateTime.Now.Hour;
                }
                else if (DateTime.Now.Minute > 15 && DateTime.Now.Minute <= 30)
                {
                    mm = 30;
                    hh = DateTime.Now.Hour;
                }
                else if (DateTime.Now.Minute > 30 && DateTime.Now.Minute <= 45)
                {
                    mm = 45;
                    hh = DateTime.Now.Hour;
                }
                else if (DateTime.Now.Minute > 45)
                {
                    // Past :45 the time moves to the next hour. Example: 10:50 gives "11:00 AM".
                    // At 23:50, hh becomes 24, which is added to today and formats as "12:00 AM".
                    mm = 0;
                    hh = DateTime.Now.Hour + 1;
                }
                // The format uses a 12-hour clock and AM/PM so that it can be compared with the
                // slots' StandardTime strings.
                TodayDateTime = DateTime.Today.AddHours(hh).AddMinutes(mm).ToString("hh:mm tt");
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Opens a date picker that cannot choose past dates. The chosen date is written in a fixed
        /// culture and then used to filter the start times.
        /// </summary>
        private void PreferedDate_Click(object sender, EventArgs e)
        {
            try
            {
                var frag = CustomDatePicker.NewInstance(delegate (DateTime time)
                {
                    // InvariantCulture keeps the MM-dd-yyyy digits the same on every device, and
                    // Submit builds DateOfService from this text.
                    preferedDate.Text = time.ToString("MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateChange(time);
                });
                frag.IsPreviousDateEnable = false;
                frag.Show(FragmentManager, CustomDatePicker.TAG);
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }



        /// <summary>
        /// Rebuilds the start-time spinner for the chosen date. Nothing changes while the slots or
        /// the start-time names are missing.
        /// </summary>
        public void DateChange(DateTime tomorrowDate)
        {
            try
            {
                if (_videoChatViewModel.AppointmentTimeSlots != null && _videoChatViewModel.AppointmentTimeSlots.Count > 0 && StartTimeSlotNames != null)
                {
                    // A future date offers every start-time name. Today or an earlier date offers
                    // only slots from the rounded current time onward.
                    if (tomorrowDate.Date > DateTime.Now.Date)
                    {
                        var start2Adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, StartTimeSlotNames);
                        start2Adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        startTime.Adapter = start2Adapter;
                    }
                    else
                    {
                        // Example: at 10:37 TodayDateTime is "10:45 AM", so the list begins at the
                        // slot whose StandardTime matches it and that slot is selected.
                        var FirstSelectedSpinnerTimeSlotId = _videoChatViewModel.AppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == TodayDateTime.ToUpper()).Select(s => s.Id).FirstOrDefault();
                        List<AppointmentTimeSolt> list1 = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= FirstSelectedSpinnerTimeSlotId).ToList();
                        List<string> filtered = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= FirstSelectedSpinnerTimeSlotId).Select(g => g.StandardTime).ToList();

                        var adapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, filtered);
                        adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        startTime.Adapter = adapter;

                        // The index is taken from list1, which has the same contents as the
                        // adapter's list, so the selection matches what the spinner shows.
                        var selectedRecentSpinnerTimeSlot = list1.Where(a => a.StandardTime.ToUpper() == TodayDateTime.ToUpper()).Select(s => s.Id).FirstOrDefault();
                        var INDEX_NUM = list1.FindIndex(i => i.Id == selectedRecentSpinnerTimeSlot);
                        startTime.SetSelection(INDEX_NUM);
                    }
                }
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Records the chosen start time and rebuilds the end-time spinner with only the slots
        /// after it.
        /// </summary>
        private void StartTimeSlot_ItemSelected(object spinnerSender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<string> startTimeSlotNames)
        {
            try
            {
                Spinner spinner = spinnerSender as Spinner;
                _videoChatViewModel.FromAppointmentTimeSlotName = spinner.SelectedItem.ToString();
                startvalue = spinner.SelectedItem.ToString();

                var FromAppointmentTimeTypeId = _videoChatViewModel.AppointmentTimeSlots.Where(p => p.StandardTime.ToUpper() == startvalue.ToUpper()).Select(s => Convert.ToInt32(s.Id)).FirstOrDefault();
                // Only ids greater than the start slot's id are kept, so the end time always comes
                // after the start. Example: start id 5 offers ids 6 and up.
                EndTimeSlotNames = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id > FromAppointmentTimeTypeId).Select(g => g.StandardTime).ToList();
                // The "End Time" placeholder heads the list, and Submit rejects it.
                EndTimeSlotNames.Insert(0, "End Time");
                endadapter2 = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, EndTimeSlotNames);
                endadapter2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                endTime.Adapter = endadapter2;

                // On the first start selection, a saved end time replaces this list with one that
                // begins at that end slot and has no placeholder. The flag then ensures that later
                // start changes use the placeholder list.
                if (!string.IsNullOrEmpty(_videoChatViewModel.AppointmentEndTime) && FirstTimeEventTrigger == false)
                {
                    FirstTimeEventTrigger = true;
                    var endtimeSelectedSpinnerTimeSlotId = _videoChatViewModel.AppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentEndTime.ToUpper()).Select(s => s.Id).FirstOrDefault();
                    var lstAppointmentTimeSlots = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= endtimeSelectedSpinnerTimeSlotId).ToList();
                    var endtimesdropdown = _videoChatViewModel.AppointmentTimeSlots.Where(g => g.Id >= endtimeSelectedSpinnerTimeSlotId).Select(g => g.StandardTime).ToList();

                    var endAdapter = new ArrayAdapter<string>(_videoCallActivity, Android.Resource.Layout.SimpleSpinnerItem, endtimesdropdown);
                    endAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    endTime.Adapter = endAdapter;

                    var selectedendSpinnerTimeSlot = lstAppointmentTimeSlots.Where(a => a.StandardTime.ToUpper() == _videoChatViewModel.AppointmentEndTime.ToUpper()).Select(s => s.Id).FirstOrDefault();
                    var INDEX_NUM = lstAppointmentTimeSlots.FindIndex(i => i.Id == selectedendSpinnerTimeSlot);
                    endTime.SetSelection(INDEX_NUM);
                }

                // EndTime_ItemSelectedHandler is a method group, so removing it before adding it
                // back keeps a single end-time handler however often the start changes.
                endTime.ItemSelected -= EndTime_ItemSelectedHandler;
                endTime.ItemSelected += EndTime_ItemSelectedHandler;
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Copies the chosen end time into endvalue, which Submit checks, and into the view model's
        /// ToAppointmentTimeSlotName.
        /// </summary>
        private void EndTimeSlot_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<string> startTimeSlotNames)
        {
            try
            {
                Spinner spinner = sender as Spinner;
                _videoChatViewModel.ToAppointmentTimeSlotName = spinner.SelectedItem.ToString();
                int selectedIntSpinnerTimeSlot = spinner.SelectedItemPosition;
                endvalue = spinner.SelectedItem.ToString();
                var selectedSpinnerTimeSlot = _videoChatViewModel.AppointmentTimeSlots.Where(p => p.StandardTime.Equals(endvalue)).Select(s => Convert.ToInt32(s.Id)).FirstOrDefault();
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// An adapter with a fixed signature, so that the same delegate can be removed and added
        /// again on the end-time spinner.
        /// </summary>
        private void EndTime_ItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            EndTimeSlot_ItemSelected(sender, e, StartTimeSlotNames);
        }

        /// <summary>
        /// Reads the view model's current Providers each time it fires, so it always indexes into
        /// the latest provider list.
        /// </summary>
        private void ProviderSpinner_ItemSelectedHandler(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            ProviderSpinner_ItemSelected(sender, e, _videoChatViewModel.Providers);
        }

        /// <summary>
        /// Builds a progress dialog from the Progreebar layout and stores it in
        /// VideocallProgressBar without showing it.
        /// </summary>
        public void LoadProgressBar()
        {
            try
            {
                var builder = new AlertDialog.Builder(Activity);
                builder.SetCancelable(false); // This blocks the 'BACK' button  
                builder.SetView(Resource.Layout.Progreebar);
                VideocallProgressBar = builder.Create();
            }
            catch (Exception ex)
            {
                _videoChatViewModel.PostException(ex);
            }
        }

    }
}
