using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    /// <summary>
    /// Asks the patient for a new date and time slot for a requested appointment and sends them with the reschedule request.
    /// </summary>
    public class RescheduleDateAndTimeRequestDialogFragment : DialogFragment
    {
        readonly PatientRequestFragment.PatientRequestListAdapter _adapter;
        readonly PatientAppointmentsViewModel _viewModel;
        readonly PatientRequestFragment _fragment;
        readonly long? _appointmentRequstId;
        DateTime? _date;
        TextView _dateText;
        Spinner _startSpinner, _endSpinner;

        public RescheduleDateAndTimeRequestDialogFragment(PatientRequestFragment.PatientRequestListAdapter adapter, PatientAppointmentsViewModel viewModel, PatientRequestFragment fragment, long? appointmentRequstId)
        {
            _adapter = adapter;
            _viewModel = viewModel;
            _fragment = fragment;
            _appointmentRequstId = appointmentRequstId;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RescheduleDateAndTimeRequestDialogView, container, false);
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
            var day = _date.Value.ToString("MM/dd/yyyy");
            Dismiss();
            _viewModel.AppointmentDateTimeList = new List<AppointmentDateTime>
            {
                new AppointmentDateTime { StartDateTime = day + " " + _startSpinner.SelectedItem, EndDateTime = day + " " + _endSpinner.SelectedItem }
            };
            await _viewModel.ReschedulePatientRequestedAppointment(_appointmentRequstId, (int)PatientAppointmentStatus.Patient_Requested_For_Reschedule);
            _fragment.BindPatientRequestAppointmentList();
        }
    }
}
