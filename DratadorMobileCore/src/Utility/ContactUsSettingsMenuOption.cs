namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Contact US different tabs
    /// </summary>
    public enum ContactUsSettingsMenuOption
    {
        /// <summary>
        /// Values are implicit from 0 in declared order, so reordering changes the stored numbers.
        /// </summary>
        FAQs,
        MessageUs,
        CallUs

    }
}
