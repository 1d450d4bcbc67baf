using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SuperBillDiagnosticTests class implements the Response class.
    /// This holds the list of Superbill diagnostic tests details for autosave.
    /// </summary>
    public class SuperBillDiagnosticTests : APIResponse
    {
        /// <summary>
        /// Property that holds the episodeassessmentdiagnostictestId used as id
        /// </summary>
        public int? EpisodeAssessmentDiagnosticTestId { get; set; }

        /// <summary>
        /// Property that holds the id.
        /// </summary>
        public int? SupBillDetailsId { get; set; }

        /// <summary>
        /// Property that holds the created by details.
        /// </summary>
        public long CreatedBy { get; set; }

        /// <summary>
        /// Property that holds the diagnostic test details in an xml format.
        /// </summary>
        public string DiagnosticTestsXML { get; set; }

        /// <summary>
        /// Property that holds the diagnostic test type id.
        /// </summary>
        public int Diagnostictesttypeid { get; set; }

        /// <summary>
        /// Property that holds the diagnostic test type name.
        /// </summary>
        public string DiagnosticTestType { get; set; }

        /// <summary>
        /// Property that holds the body part.
        /// </summary>
        public string BodyPart { get; set; }

        /// <summary>
        /// Property that holds the body part side.
        /// </summary>
        public string BodyPartSide { get; set; }

        /// <summary>
        /// Property that holds the diagnostic test status name.
        /// </summary>
        public string StatusName { get; set; }

        /// <summary>
        /// Property that holds the body part id.
        /// </summary>
        public int? BodyPartId { get; set; }

        /// <summary>
        /// Property that holds the body part side id.
        /// </summary>
        public int? BodypartSideId { get; set; }

        /// <summary>
        /// Property that holds the diagnostic test status id.
        /// </summary>
        public int? StatusId { get; set; }

        /// <summary>
        /// Property that holds the episode document id.
        /// </summary>
        public int? EpisodeDocumentId { get; set; }
    }

    /// <summary>
    /// SuperBillDiagnosticTestsList class implements the Response class.
    /// This holds the list of Superbill diagnostic tests details for autosave.
    /// </summary>
    public class SuperBillDiagnosticTestsList : APIResponse
    {
        /// <summary>
        /// Starts empty so a superbill with no tests binds as an empty list.
        /// </summary>
        public SuperBillDiagnosticTestsList()
        {
            // Diagnostic test rows for auto-save, kept in the order given.
            DiagnosisList = new List<SuperBillDiagnosticTests>();
        }

        /// <summary>
        /// Property that holds the diagnosis test list.
        /// </summary>
        public List<SuperBillDiagnosticTests> DiagnosisList { get; set; }
    }
}
