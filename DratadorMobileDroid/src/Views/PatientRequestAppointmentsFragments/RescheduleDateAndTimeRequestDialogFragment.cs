using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    /// <summary>
    /// Asks the patient for a new date and time slot for a requested appointment and sends them with the reschedule request.
    /// </summary>
    public class RescheduleDateAndTimeRequestDialogFragment : RescheduleDateAndTimeDialogFragment
    {
        readonly PatientRequestFragment _fragment;

        public RescheduleDateAndTimeRequestDialogFragment(PatientRequestFragment.PatientRequestListAdapter adapter, PatientAppointmentsViewModel viewModel, PatientRequestFragment fragment, long? appointmentRequstId)
            : base(viewModel, appointmentRequstId, Resource.Layout.RescheduleDateAndTimeRequestDialogView)
        {
            _fragment = fragment;
        }

        protected override async Task SendAsync(string startDateTime, string endDateTime)
        {
            _viewModel.AppointmentDateTimeList = new List<AppointmentDateTime>
            {
                new AppointmentDateTime { StartDateTime = startDateTime, EndDateTime = endDateTime }
            };
            await _viewModel.ReschedulePatientRequestedAppointment(_appointmentRequstId, (int)PatientAppointmentStatus.Patient_Requested_For_Reschedule);
            _fragment.BindPatientRequestAppointmentList();
        }
    }
}
