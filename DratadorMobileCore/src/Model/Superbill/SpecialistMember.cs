using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Specialist Member class contains the parameters of the Specialized Member item.
    /// </summary>
    public class SpecialistMember : APIResponse
    {
        /// <summary>
        /// Property that holds the member details Id.
        /// </summary>
        public long MemberId { get; set; }

        /// <summary>
        /// Property that holds the member details name.
        /// </summary>
        public string DisplayName { get; set; }

    }

    /// <summary>
    /// Specialist Member List class implements the Response model.
    /// This holds the list of Superbill Specialists in the database.
    /// </summary>
    public class SpecialistMemberList : APIResponse
    {
        /// <summary>
        /// Property that holds the Specialized Member list.
        /// </summary>
        public List<SpecialistMember> MemberList { get; set; }
    }
}
