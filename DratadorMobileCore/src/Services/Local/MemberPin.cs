/*
 * A plain data holder that pairs a member id and a pin string with a Header value.
 */
using Newtonsoft.Json;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.Local
{
    class MemberPin
    {
        public int MemberId { get; set; }
        public string Pin { get; set; }
        public Header Header { get; set; }
    }
}
