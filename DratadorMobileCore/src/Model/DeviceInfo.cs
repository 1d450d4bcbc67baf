/*
 * Pairs a member id with device token, device name, OS version and platform id text.
 */
namespace Dratador.Mobile.Core.Model
{
    public class DeviceInfo : APIResponse
    {
        public long MemberId { get; set; }
        public string DeviceToken { get; set; }
        public string DeviceName { get; set; }
        public string OSVersion { get; set; }
        public string PlatformTypeId { get; set; }
    }
}
