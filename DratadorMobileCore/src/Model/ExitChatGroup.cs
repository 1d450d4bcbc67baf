/*
 * Pairs a member with an optional group; the class is internal because no access modifier is
 * given.
 */
namespace Dratador.Mobile.Core.Model
{
    class ExitChatGroup
    {
        public long MemberId { get; set; }
        public int? GroupId { get; set; }
    }
}
