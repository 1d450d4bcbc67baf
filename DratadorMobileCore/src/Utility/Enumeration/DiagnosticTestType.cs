namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Diagnostic Test Type
    /// </summary>
    public enum DiagnosticTestType
    {
        /// <summary>
        /// Explicit values 1 to 4, so zero matches no test type.
        /// </summary>
        MRI = 1,
        CTSAN = 2,
        XRAY = 3,
        Others = 4
    }
}
