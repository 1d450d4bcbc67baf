/*
 * Extends APIResponse with a member list that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class MembersList : APIResponse
    {
        public MembersList()
        {
            MemberList = new List<Member>();
        }
        public List<Member> MemberList { get; set; }
    }
}
