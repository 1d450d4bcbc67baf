/*
 * Groups care team members under a header title for one section; the list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GroupedCareTeamList
    {
        public string HeaderTitle { get; set; }
        public List<CareTeamMember> CareTeamMembers { get; set; }
    }
}
