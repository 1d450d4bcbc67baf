/*
 * Full superbill payload built on APIResponse: sections, demographics, diagnoses, diagnostic
 * tests, planned appointments, work status, treatment CPT lists, providers, disability and body
 * part progress choices, plus episode and appointment ids. The constructor fills most members, so
 * callers can add to lists or set fields without null checks; Surgery and the id fields are left
 * unset.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SuperBillModel : APIResponse
    {
        /// <summary>
        /// Each list or object gets its own new instance, so paired members such as
        /// SupBillWorkStatus and SupBillExistingWorkStatus, or the diagnosis-and-progress list and
        /// its ForPrint list, never share state.
        /// </summary>
        public SuperBillModel()
        {
            SuperBillSections = new List<SuperBillSections>();
            SupBillPatientDemographics = new SupBillPatientDemographics();
            SuperBillDiagnosticTests = new SuperBillDiagnosticTests();
            XrayCPTCodes = new List<Surgery>();
            SupBillPlannedAppointments = new SupBillPlannedAppointments();
            SuperBillDiagnosis = new SupBillDiagnosis();
            SupBillWorkStatus = new SupBillWorkStatus();
            SupBillDiagnosis = new List<SupBillDiagnosis>();
            SuperBillDiagnosticTestsList = new List<SuperBillDiagnosticTests>();
            TreatmentSummery = new List<Surgery>();
            SupBillExistingWorkStatus = new SupBillWorkStatus();
            SupBillExistingDiagnosis = new List<SupBillDiagnosis>(); 
            TreatmentSummaryCPTCodes = new List<Surgery>();
            TreatmentProviders = new List<TreatmentProvider>();
            SupBIllExistingDiagnosisAndProgressList = new List<SupBIllExistingDiagnosisAndProgress>();
            DisabilityTypes = new List<EpisodeTreatmentDisabilityTypes>();
            DegreeOfDisability = new List<DegreeOfDisability>();
            BodyPartProgress = new List<ChiefComplaintBodyPartProgress>();
            SupBIllExistingDiagnosisAndProgressListForPrint = new List<SupBIllExistingDiagnosisAndProgress>();
            SuperBillExistingDiagnosticTests = new List<SuperBillDiagnosticTests>();
        }
        public List<SuperBillSections> SuperBillSections { get; set; }
        public List<Surgery> XrayCPTCodes { get; set; }
        public SupBillPatientDemographics SupBillPatientDemographics { get; set; }
        public SupBillPlannedAppointments SupBillPlannedAppointments { get; set; }
        public SuperBillDiagnosticTests SuperBillDiagnosticTests { get; set; }
        /// <summary>
        /// SuperBillDiagnosis holds one SupBillDiagnosis object, while SupBillDiagnosis below is a
        /// list of them.
        /// </summary>
        public SupBillDiagnosis SuperBillDiagnosis { get; set; }
        public SupBillWorkStatus SupBillWorkStatus { get; set; }
        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        public Surgery Surgery { get; set; }
        public List<SupBillDiagnosis> SupBillDiagnosis { get; set; }
        public List<SuperBillDiagnosticTests> SuperBillDiagnosticTestsList { get; set; }
        public List<Surgery> TreatmentSummery { get; set; }
        public SupBillWorkStatus SupBillExistingWorkStatus { get; set; }
        public List<SupBillDiagnosis> SupBillExistingDiagnosis { get; set; }
        public List<Surgery> TreatmentSummaryCPTCodes { get; set; }
        public List<TreatmentProvider> TreatmentProviders { get; set; }
        public long? EpisodeId { get; set; }
        public long? AppointmentReqId { get; set; }
        public List<SupBIllExistingDiagnosisAndProgress> SupBIllExistingDiagnosisAndProgressList { get; set; }
        public List<EpisodeTreatmentDisabilityTypes> DisabilityTypes { get; set; }
        /// <summary>
        /// DisabilityId, DegreeDisabiltyId and BodyPartProgressId are nullable ids kept beside
        /// their option lists; null means no value.
        /// </summary>
        public int? DisabilityId { get; set; }
        public List<DegreeOfDisability> DegreeOfDisability { get; set; }
        public int? DegreeDisabiltyId { get; set; }
        public List<ChiefComplaintBodyPartProgress> BodyPartProgress { get; set; }
        public int? BodyPartProgressId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset treatment id reads 0, unlike the nullable EpisodeId and
        /// AppointmentReqId.
        /// </summary>
        public long EpisodeTreatmentId { get; set; }
        public List<SupBIllExistingDiagnosisAndProgress> SupBIllExistingDiagnosisAndProgressListForPrint { get; set; }
        public List<SuperBillDiagnosticTests> SuperBillExistingDiagnosticTests { get; set; }
    }
}
