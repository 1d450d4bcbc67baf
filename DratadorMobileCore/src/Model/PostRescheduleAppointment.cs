using System;

namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// A patient's reschedule or cancellation of a requested appointment.
    /// </summary>
    public class PostRescheduleAppointment
    {
        public Header Header { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public long? AppointmentRequstId { get; set; }
        public int? StatusId { get; set; }
        public long? ModifiedBy { get; set; }
        public string CancelReasonDescription { get; set; }
    }
}
