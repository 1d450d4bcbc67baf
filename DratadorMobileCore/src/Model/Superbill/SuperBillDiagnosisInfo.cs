using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SuperBill Diagnosis InfoListViewModel class implements the Response class.
    /// This holds the list of Superbill Diagnosis Info BodyParts.
    /// </summary>
    public class SuperBillDiagnosisInfo : APIResponse
    {
        /// <summary>
        /// Starts empty so an empty response binds as no diagnoses.
        /// </summary>
        public SuperBillDiagnosisInfo()
        {
            SuperBillDiagnosisList = new List<BodyPart>();
        }
        /// <summary>
        /// Diagnosis rows for the body parts, in the order given.
        /// </summary>
        public List<BodyPart> SuperBillDiagnosisList { get; set; }
    }
}
