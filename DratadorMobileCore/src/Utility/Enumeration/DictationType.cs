namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum DictationType
    {
        /// <summary>
        /// Values start at 1, and the later members follow as 2, 3 and 4.
        /// </summary>
        Operative_Report = 1,
        Medical_Report,
        Nerve_Block_Report,
        Other,
        Telemedicine
    }

    /// <summary>
    /// A visit's dictation outside surgery is saved as a medical report.
    /// </summary>
    public enum DictationTypes
    {
        Dictation = DictationType.Medical_Report
    }
}
