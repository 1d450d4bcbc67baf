namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Short names of the dictation types a visit's dictation is saved under.
    /// </summary>
    public enum DictationDetails
    {
        OPR = DictationType.Operative_Report,
        MR = DictationType.Medical_Report,
        NBR = DictationType.Nerve_Block_Report
    }

    /// <summary>
    /// The role a provider has in a surgery appointment (Schedule.SurgeryAssociatedRoles).
    /// </summary>
    public enum AssocitedRoles
    {
        NerveBlockProceedure = 1
    }
}
