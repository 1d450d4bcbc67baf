namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum UserRole
    {
        Doctor = MemberRoles.Physician
    }
}
