namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum UserRole
    {
        Doctor = MemberRoles.Physician,
        Patient = MemberRoles.Patient,
        NPPRole = MemberRoles.PhysicianAssistant,
        MedicalAssistant = MemberRoles.MedicalAssistant
    }
}
