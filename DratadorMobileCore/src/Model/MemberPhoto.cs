/*
 * Extends APIResponse with a member's photo as string content, name and type.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MemberPhoto : APIResponse
    {
        public long MemberId { get; set; }
        public string Content { get; set; }
        public string Name { get; set; }
        public string AttachmentType { get; set; }
    }
}
