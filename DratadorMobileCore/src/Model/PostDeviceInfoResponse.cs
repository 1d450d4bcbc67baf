/*
 * Reply to a device-info post, holding only a Header status block.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PostDeviceInfoResponse
    {
        public Header Header { get; set; }
    }
}
