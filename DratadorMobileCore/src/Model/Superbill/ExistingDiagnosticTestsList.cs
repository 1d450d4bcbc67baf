using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Class that holds the list of existing diagnostic test.
    /// </summary>
    public class ExistingDiagnosticTestsList : APIResponse
    {
        /// <summary>
        /// Constructor that initializes the diagnostic tests list.
        /// </summary>
        public ExistingDiagnosticTestsList()
        {
            // Starts empty so reading the tests before any load returns no rows instead of null.
            DiagnosticTestsList = new List<SuperBillDiagnosticTests>();
        }

        /// <summary>
        /// Property that holds the diagnosis test list.
        /// </summary>
        public List<SuperBillDiagnosticTests> DiagnosticTestsList { get; set; }
    }
}
