/*
 * Links an optional group id and member id with a modifier id.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ChatGroupMember : APIResponse
    {
        public int? GroupId { get; set; }

        public long? MemberId { get; set; }

        public long ModifiedBy { get; set; }
    }
}
