/*
 * Repeats the VideoChat fields and adds the appointment and provider ids, a connection message and
 * a Header, tying a video session to an appointment.
 */
namespace Dratador.Mobile.Core.Model
{
    public class VideoChatModel
    {
        public long? AppointmentId { get; set; }
        public long? ProviderId { get; set; }
        public string SessionId { get; set; }
        public string AppId { get; set; }
        public string TokenId { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string ConnectionMessage { get; set; }
        public Header header { get; set; }
    }
}
