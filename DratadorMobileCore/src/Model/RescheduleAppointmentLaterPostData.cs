/*
 * Request body carrying an appointment id and a creator id.
 */
namespace Dratador.Mobile.Core.Model
{
    public class RescheduleAppointmentLaterPostData : APIResponse
    {
        public long AppointmentId { get; set; }
        public long CreatedBy { get; set; }
    }
}
