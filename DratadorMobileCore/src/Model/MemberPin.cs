/*
 * Pairs a member with a pin string, its creator and a header.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MemberPin
    {
        public int MemberId { get; set; }
        public string Pin { get; set; }
        public int CreatedBy { get; set; }
        public Header Header { get; set; }
    }
}
