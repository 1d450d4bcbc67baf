/*
 * Extends APIResponse with a list of pending appointment requests that the constructor creates
 * empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GeneralAppointmentViewModel : APIResponse
    {
        public GeneralAppointmentViewModel()
        {
            AppointmentPendingRequest = new List<AppointmentPendingRequest>();
        }
        public List<AppointmentPendingRequest> AppointmentPendingRequest { get; set; }
    }
}
