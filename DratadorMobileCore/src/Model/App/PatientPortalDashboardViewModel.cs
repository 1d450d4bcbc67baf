/*
 * Plain data holder for a patient dashboard, not an MvxViewModel: lists of appointments,
 * allergies, diagnoses, medications, procedures, diagnostic tests and documents, plus a header.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.App
{
    public class PatientPortalDashboardViewModel
    {
        /// <summary>
        /// Each list starts empty, so views can bind to it or count it without null checks.
        /// </summary>
        public PatientPortalDashboardViewModel()
        {
            AppointmentList = new List<EpisodeAppointmentRequest>();
            PatientAllergyList = new List<EpisodeAssessmentAllergy>();
            PatientDiagnosisList = new List<EpisodeTreatmentCurrentDiagnosis>();
            PatientMedications = new List<EpisodeMedication>();
            PatientProcedures = new List<EpisodeSurgeryDetails>();
            PatientDiagnosticsTests = new List<EpisodeDiagnosticTest>();
            EpisodeDocuments = new List<EpisodeDocument>();

             
        }
        public List<EpisodeAppointmentRequest> AppointmentList { get; set; }
        public List<EpisodeAssessmentAllergy> PatientAllergyList { get; set; }
        public List<EpisodeTreatmentCurrentDiagnosis> PatientDiagnosisList { get; set; }
        public List<EpisodeMedication> PatientMedications { get; set; }
        public List<EpisodeSurgeryDetails> PatientProcedures { get; set; }
        public List<EpisodeDiagnosticTest> PatientDiagnosticsTests { get; set; }
        public List<EpisodeDocument> EpisodeDocuments { get; set; }
        /// <summary>
        /// Not created by the constructor, unlike the lists above, so it stays null until assigned.
        /// </summary>
        public Header Header { get; set; }

    }
}
