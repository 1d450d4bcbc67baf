/*
 * Describes a chat group with optional id, name, member entries, optional owner and a modifier id;
 * GroupName starts as an empty string and GroupMembers as an empty list.
 */
namespace Dratador.Mobile.Core.Model
{
    using System.Collections.Generic;

    public class ChatGroup : APIResponse
    {
        public ChatGroup()
        {
            this.GroupMembers = new List<ChatGroupMember>();
        }
        public int? GroupId { get; set; }
        public string GroupName { get; set; } = string.Empty;
        public List<ChatGroupMember> GroupMembers { get; set; }
        public long? GroupOwner { get; set; }
        public long ModifiedBy { get; set; }
    }
}
