/*
 * Asks to set an appointment's status id, recording who modified it and carrying a Header.
 */
namespace Dratador.Mobile.Core.Model
{
    public class UpdateAppointmentStatus
    {
        public int AppointmentId { get; set; }
        public int StatusId { get; set; }
        public long ModifiedBy { get; set; }
        public Header Header { get; set; }
    }
}
