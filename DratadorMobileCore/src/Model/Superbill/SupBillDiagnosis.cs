using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SupBillDiagnosis class implements the Response class.
    /// This holds the list of Superbill diagnosis for the auto save.
    /// </summary>
    public class SupBillDiagnosis : APIResponse
    {
        /// <summary>
        /// Both lists start empty for building the auto-save payload.
        /// </summary>
        public SupBillDiagnosis()
        {
            BodyParts = new List<ChiefComplaintBodyPart>();
            PartSides = new List<ChiefComplaintBodyPartSide>();
        }

        /// <summary>
        /// Property that holds the BodyParts lsit.
        /// </summary>
        public List<ChiefComplaintBodyPart> BodyParts { get; set; }

        /// <summary>
        /// Property that holds the PartSides list.
        /// </summary>
        public List<ChiefComplaintBodyPartSide> PartSides { get; set; }

        /// <summary>
        /// Null until the superbill details record has an id.
        /// </summary>
        public int? SupBillDetailsId { get; set; }

        /// <summary>
        /// Property that hold Body Part super bill details in a xml format.
        /// </summary>
        public string DiagnosisXML { get; set; }

        /// <summary>
        /// Property that holds XML for Superbill Diagnosis Body Part
        /// </summary>
        public string BodyPartXML { get; set; }

        /// <summary>
        /// Member id of whoever created the entry; 0 when unset.
        /// </summary>
        public long CreatedBy { get; set; }

        /// <summary>
        /// Property that holds the body part name.
        /// </summary>
        public string BodyPartName { get; set; }

        /// <summary>
        /// Property that holds the body part side name.
        /// </summary>
        public string BodyPartSideName { get; set; }

        /// <summary>
        /// Property that holds the description of the body part.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Property that holds the comments for the body part.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Property that holds the id of the body part.
        /// </summary>
        public int? BodyPartId { get; set; }

        /// <summary>
        /// Property that holds the id of the body part side.
        /// </summary>
        public int? BodypartSideId { get; set; }

        /// <summary>
        /// Property that holds the diagnosis code id.
        /// </summary>
        public int? DiagnosisId { get; set; }
    }

    /// <summary>
    /// Wrapper for several diagnosis entries sent in one auto-save.
    /// </summary>
    public class SupBillDiagnosisList : APIResponse
    {
        public SupBillDiagnosisList()
        {
            // Starts empty so entries can be added without a null check.
            SuperbillDiagnosis = new List<SupBillDiagnosis>();
        }

        /// <summary>
        /// Diagnosis entries in the order they are sent.
        /// </summary>
        public List<SupBillDiagnosis> SuperbillDiagnosis { get; set; }
    }
}
