namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Class that holds the Diagnosis test type.
    /// </summary>
    public class DiagnosticTestType
    {
        /// <summary>
        /// Property that holds the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds the name.
        /// </summary>
        public string Name { get; set; }
    }
}
