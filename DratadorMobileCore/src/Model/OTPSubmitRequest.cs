/*
 * Represents a one-time code submission with a member id and device token, all as strings.
 */
namespace Dratador.Mobile.Core.Model
{
    public class OTPSubmitRequest
    {
        public string MemberId { get; set; }
        public string OTPPin { get; set; }
        public string DeviceToken { get; set; }
    }
}
