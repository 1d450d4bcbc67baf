using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SuperBill Diagnosis BodyParts class implements the Response class.
    /// This holds the list of Superbill Diagnosis BodyParts.
    /// </summary>
    public class SuperBillDiagnosisBodyParts : APIResponse
    {
        /// <summary>
        /// Property that holds the superbill details id.
        /// </summary>
        public long? SupBillDetailsId { get; set; }

        /// <summary>
        /// Property that holds the created by details.
        /// </summary>
        public long? CreatedBy { get; set; }

        /// <summary>
        /// Property that holds the bodyparts.
        /// </summary>
        public List<BodyPart> BodyParts { get; set; }

        /// <summary>
        /// Property that holds the superbill diagnosis bodyparts.
        /// </summary>
        public List<BodyPart> DiagnosisBodyParts { get; set; }
    }
}
