/*
 * Response wrapper deriving from APIResponse that holds ProviderPatientAppointment entries. The
 * constructor starts the list empty.
 */
using System.Collections.Generic;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAppointmentList : APIResponse
    {
        public ProviderPatientAppointmentList()
        {
            ProviderPatientAppointments = new List<ProviderPatientAppointment>();
        }
        public List<ProviderPatientAppointment> ProviderPatientAppointments { get; set; }
    }
}
