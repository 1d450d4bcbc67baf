/*
 * Chat group parameters: GroupId is nullable, and the constructor makes ExistingMembers an empty
 * list, so callers can add members without a null check.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.App
{
    public class InstantMessageNewGroupViewModelParams
    {
        public InstantMessageNewGroupViewModelParams()
        {
            ExistingMembers = new List<ChatGroupMember>();
        }

        public int? GroupId { get; set; }
        public string GroupName { get; set; }
        public List<ChatGroupMember> ExistingMembers { get; set; }
    }
}
