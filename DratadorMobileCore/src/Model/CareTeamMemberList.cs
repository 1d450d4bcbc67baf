/*
 * Wraps care team members in a list that the constructor starts empty rather than null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class CareTeamMemberList : APIResponse
    {
        public CareTeamMemberList()
        {
            this.CareTeamMembers = new List<CareTeamMember>();
        }
        public List<CareTeamMember> CareTeamMembers { get; set; }
    }
}
