/*
 * Ends a video session for an appointment, giving the member, the new status id and a cancel
 * reason.
 */
namespace Dratador.Mobile.Core.Model
{
    public class VideoSessionEndPostData : APIResponse
    {
        public int AppointmentId { get; set; }
        public long MemberId { get; set; }
        public int StatusId { get; set; }
        public string CancelReason { get; set; }
    }
}
