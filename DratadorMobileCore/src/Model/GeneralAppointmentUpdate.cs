/*
 * Carries a status change for one appointment request with an optional cancel reason. With no
 * constructor, its date-time list stays null until assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GeneralAppointmentUpdate : APIResponse
    {
        public long? AppointmentRequstId { get; set; }
        public int? StatusId { get; set; }
        public long? ModifiedBy { get; set; }
        public string CancelReason { get; set; }
        public List<AppointmentDateTime> AppointmentDateTimeList { get; set; }
    }
}
