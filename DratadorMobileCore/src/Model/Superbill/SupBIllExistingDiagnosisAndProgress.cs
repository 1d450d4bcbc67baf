using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SupBIll Existing Diagnosis and Progress class implements the Response class.
    /// This holds the list of Superbill Existing Diagnosis and progress for the auto save.
    /// </summary>
    public class SupBIllExistingDiagnosisAndProgress : APIResponse
    {
        /// <summary>
        /// Property that holds the appointment date.
        /// </summary>
        public DateTime? AppointmentDate { get; set; }

        /// <summary>
        /// Property that holds the body part id.
        /// </summary>
        public int? BodyPartId { get; set; }

        /// <summary>
        /// Property that holds the body part name.
        /// </summary>
        public string BodyPartName { get; set; }

        /// <summary>
        /// Property that holds the body part side id. 
        /// </summary>
        public int? BodypartSideId { get; set; }

        /// <summary>
        /// Property that holds the body part side name.
        /// </summary>
        public string BodypartSideName { get; set; }

        /// <summary>
        /// Property that holds the disability type id.
        /// </summary>
        public int? DisabilityTypeId { get; set; }

        /// <summary>
        /// Property that holds the disability type name.
        /// </summary>
        public string DisabilityTypeName { get; set; }

        /// <summary>
        /// Property that holds the degree of disability id.
        /// </summary>
        public int? DegreeOfDisabilityId { get; set; }

        /// <summary>
        /// Property that holds the degree of disability name.
        /// </summary>
        public string DegreeOfDisabilityName { get; set; }

        /// <summary>
        /// Property that holds the progress id. 
        /// </summary>
        public int? ProgressId { get; set; }

        /// <summary>
        /// Property that holds the progress name.
        /// </summary>
        public string ProgressName { get; set; }

        /// <summary>
        /// Property that holds the pain type id.
        /// </summary>
        public int? PainTypeId { get; set; }

        /// <summary>
        /// Property that holds the pain level id.
        /// </summary>
        public int? PainLevelId { get; set; }

        /// <summary>
        /// Property that holds the pain scale name.
        /// </summary>
        public string PainScaleName { get; set; }

        /// <summary>
        /// Property that holds the comment.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Property that holds the superbill details id. 
        /// </summary>
        public int? SuperBilldetailsId { get; set; }

        /// <summary>
        /// Property that holds the supbill body parts in xml format.
        /// </summary>
        public string SupBillBodyPartSideXML { get; set; }

        /// <summary>
        /// Property that holds the supbill pain scales in an xml format.
        /// </summary>
        public string SupBillPainScaleXML { get; set; }

        /// <summary>
        /// Property that holds the member id. 
        /// </summary>
        public long? ModifiedBy { get; set; }

        /// <summary>
        /// Property that holds whether the patient is newly added or not.
        /// </summary>
        public bool IsNewlyAdded { get; set; }

        /// <summary>
        /// Property that holds the pain scale code.
        /// </summary>
        public string PainScaleCode { get; set; }

        /// <summary>
        /// Property that holds the  new disability type id. 
        /// </summary>
        public int? NewDisabilityTypeId { get; set; }

        /// <summary>
        /// Property that holds the  new disability name. 
        /// </summary>
        public string NewDisabilityTypeName { get; set; }

        /// <summary>
        /// Property that holds the new degree of disibility id.
        /// </summary>
        public int? NewDegreeOfDisabilityId { get; set; }

        /// <summary>
        /// Property that holds the new degree of disibility name.
        /// </summary>
        public string NewDegreeOfDisabilityName { get; set; }

        /// <summary>
        /// Property that holds the new progress id. 
        /// </summary>
        public int? NewProgressId { get; set; }

        /// <summary>
        /// Property that holds the new progress name.
        /// </summary>
        public string NewProgressName { get; set; }

        /// <summary>
        /// Property that holds the existing body part surgeries. 
        /// </summary>
        public string ExistingBodyPartSurgeries { get; set; }

        /// <summary>
        /// Property that holds the problem code for the corresponding body part.
        /// </summary>
        public string ProblemCodes { get; set; }

        /// <summary>
        /// Property that holds the surgery id.
        /// </summary>
        public int? SurgeryId { get; set; }

        /// <summary>
        /// Property that holds the surgery CPT code.
        /// </summary>
        public string SurgeryCPTCode { get; set; }

        /// <summary>
        /// Property that holds the list of body part pain scales.
        /// </summary>
        public List<BodyPartPainScale> BodyPartPainScales { get; set; }

        /// <summary>
        /// Property that holds list of body part surgeries.
        /// </summary>
        public List<Surgery> BodyPartSurgeries { get; set; }
    }

    /// <summary>
    /// SupBIll Exist Diagnosis and Progress class implements the Response class.
    /// This holds the list of Superbill Existing Diagnosis and progress for the auto save.
    /// </summary>
    public class SupBIllExistDiagnosisAndProgress : APIResponse
    {

        /// <summary>
        /// Property that holds the list of diagnosis and Progress.
        /// </summary>
        public List<SupBIllExistingDiagnosisAndProgress> DiagnosisAndProgressList { get; set; }

        /// <summary>
        /// Property that holds the degree of disabilities list.
        /// </summary>
        public List<DegreeOfDisability> DegreeOfDisabilities { get; set; }

        /// <summary>
        /// Property that holds the disability type list.
        /// </summary>
        public List<EpisodeTreatmentDisabilityTypes> DisabilityTypes { get; set; }
    }
}
