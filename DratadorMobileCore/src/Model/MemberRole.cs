/*
 * Links one member to one role, with the role's names; both ids are non-nullable.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MemberRole
    {
        public int MemberId { get; set; }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public string DisplayName { get; set; }
    }
}
