using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    /// <summary>
    /// Asks the patient for a new date and time slot for an upcoming appointment and sends the reschedule request.
    /// </summary>
    public class RescheduleDateAndTimeDialogFragment : DialogFragment
    {
        protected readonly PatientAppointmentsViewModel _viewModel;
        protected readonly long? _appointmentRequstId;
        readonly int _layout;
        readonly PatientUpcomingFragment _fragment;
        DateTime? _date;
        TextView _dateText;
        Spinner _startSpinner, _endSpinner;

        public RescheduleDateAndTimeDialogFragment(PatientUpcomingFragment.PatientUpcomingListAdapter adapter, PatientAppointmentsViewModel viewModel, PatientUpcomingFragment fragment, long? appointmentRequstId)
            : this(viewModel, appointmentRequstId, Resource.Layout.RescheduleDateAndTimeDialogView)
        {
            _fragment = fragment;
        }

        protected RescheduleDateAndTimeDialogFragment(PatientAppointmentsViewModel viewModel, long? appointmentRequstId, int layout)
        {
            _viewModel = viewModel;
            _appointmentRequstId = appointmentRequstId;
            _layout = layout;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(_layout, container, false);
            _dateText = view.FindViewById<TextView>(Resource.Id.date_select_edittext);
            _dateText.Click += (s, e) =>
            {
                var picker = CustomDatePicker.NewInstance(date => { _date = date; _dateText.Text = date.ToString("MM/dd/yyyy"); });
                picker.IsPreviousDateEnable = false;
                picker.Show(FragmentManager, CustomDatePicker.TAG);
            };
            var slots = _viewModel.AppointmentTimeSlots?.Select(t => t.Time).ToList() ?? new List<string>();
            _startSpinner = view.FindViewById<Spinner>(Resource.Id.start_time_spinner);
            _endSpinner = view.FindViewById<Spinner>(Resource.Id.end_time_spinner);
            _startSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, slots);
            _endSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, slots);
            view.FindViewById<Button>(Resource.Id.datetime_okbtn).Click += Ok_Click;
            view.FindViewById<Button>(Resource.Id.datetime_cancelbtn).Click += (s, e) => Dismiss();
            return view;
        }

        async void Ok_Click(object sender, EventArgs e)
        {
            if (_date == null || _startSpinner.SelectedItem == null || _endSpinner.SelectedItem == null)
            {
                Toast.MakeText(Activity, "Please select the date and time.", ToastLength.Short).Show();
                return;
            }
            var day = _date.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            Dismiss();
            await SendAsync(day + " " + _startSpinner.SelectedItem, day + " " + _endSpinner.SelectedItem);
        }

        /// <summary>Sends the slot as the upcoming visit's reschedule and shows the list again.</summary>
        protected virtual async Task SendAsync(string startDateTime, string endDateTime)
        {
            await _viewModel.PostScheduleAppointmentData(startDateTime, endDateTime,
                (int)PatientAppointmentStatus.Patient_Requested_For_Reschedule, _appointmentRequstId);
            _fragment.BindPatientUpcomingAppointmentList();
        }
    }
}
