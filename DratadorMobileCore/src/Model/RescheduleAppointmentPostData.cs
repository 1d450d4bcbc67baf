using System;

namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// A provider's reschedule of a telemedicine visit, and the answer to it.
    /// </summary>
    public class RescheduleAppointmentPostData
    {
        public Header Header { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public int? AppointmentId { get; set; }
        public string Reason { get; set; }
        public long? CreatedBy { get; set; }
    }
}
