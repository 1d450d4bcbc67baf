namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Type of case
    /// </summary>
    public enum CaseType
    {
        /// <summary>
        /// Only 1 and 5 are defined, so other numbers have no name.
        /// </summary>
        Workers_Compensation = 1,
        Auto_Accident = 5
    }
}
