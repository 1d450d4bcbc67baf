using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Role ids compared to RoleId (an int) without a cast, so they are int constants.
    /// </summary>
    public static class RoleType
    {
        public const int Patient = (int)MemberRoles.Patient;
    }

    /// <summary>
    /// Provider-side roles that see billing claims; the ones MemberRoles has take its numbers.
    /// </summary>
    public enum MyProviderRole
    {
        Provider = MemberRoles.Physician,
        PA = MemberRoles.PhysicianAssistant,
        Transcriptionist = 44,
        NursePractitioner = 45,
        BillingManager = 46
    }
}
