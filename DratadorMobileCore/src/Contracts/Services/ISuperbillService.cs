using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Contracts.Services
{
	/// <summary>
	/// Superbill service interface
	/// </summary>
	public interface ISuperbillService
	{
        /// <summary>
        /// Gets the super bill sections.
        /// </summary>
        /// <returns>The super bill sections.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<SuperBillSectionList> GetSuperBillSections(long? AppointmentId);
        /// <summary>
        /// Gets the super bill patient demographics.
        /// </summary>
        /// <returns>The super bill patient demographics.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="TimeZoneOffset">Time zone offset.</param>
		Task<SupBillPatientDemographics> GetSuperBillPatientDemographics(int AppointmentId, int TimeZoneOffset);
        /// <summary>
        /// Gets the chief complaint body parts.
        /// </summary>
        /// <returns>The chief complaint body parts.</returns>
		Task<ChiefComplaintBodyPartList> GetChiefComplaintBodyParts();
        /// <summary>
        /// Chiefs the complaint body part side list.
        /// </summary>
        /// <returns>The complaint body part side list.</returns>
		Task<ChiefComplaintBodyPartSideList> ChiefComplaintBodyPartSideList();
        /// <summary>
        /// Searches the problem tag.
        /// </summary>
        /// <returns>The problem tag.</returns>
        /// <param name="na">Na.</param>
		Task<ProblemsList> SearchProblemTag(string na);
        /// <summary>
        /// Posts the super bill diagnosis.
        /// </summary>
        /// <returns>The super bill diagnosis.</returns>
        /// <param name="superBillDiagnosisBodyParts">Super bill diagnosis body parts.</param>
		Task<SuperBillDiagnosisBodyParts> PostSuperBillDiagnosis(SuperBillDiagnosisBodyParts superBillDiagnosisBodyParts);
		/// <summary>
		/// Gets the specialist members for sup bill.
		/// </summary>
		/// <returns>The specialist members for sup bill.</returns>
		/// <param name="na">Na.</param>
		/// <param name="val">Value.</param>
		Task<SpecialistMemberList> GetSpecialistMembersForSupBill(string na, int val);
        /// <summary>
        /// Posts the super bill planned appointments.
        /// </summary>
        /// <returns>The super bill planned appointments.</returns>
        /// <param name="supBillPlannedAppointments">Sup bill planned appointments.</param>
		Task<SuperBillPlannedAppointments> PostSuperBillPlannedAppointments(SuperBillPlannedAppointments supBillPlannedAppointments);
        /// <summary>
        /// Saves the super bill details.
        /// </summary>
        /// <returns>The super bill details.</returns>
        /// <param name="supBillWorkStatus">Sup bill work status.</param>
		Task<SupBillWorkStatus> SaveSuperBillDetails(SupBillWorkStatus supBillWorkStatus);
        /// <summary>
        /// Posts the super bill treatment summary.
        /// </summary>
        /// <returns>The super bill treatment summary.</returns>
        /// <param name="surgery">Surgery.</param>
		Task<TreatmentSummary> PostSuperBillTreatmentSummary(TreatmentSummary surgery);
        /// <summary>
        /// Saves the super bill notes.
        /// </summary>
        /// <returns>The super bill notes.</returns>
        /// <param name="surgery">Surgery.</param>
		Task<Surgery> SaveSuperBillNotes(Surgery surgery);
        /// <summary>
        /// Posts the super bill diagnostic test.
        /// </summary>
        /// <returns>The super bill diagnostic test.</returns>
        /// <param name="superBillDiagnosisBodyParts">Super bill diagnosis body parts.</param>
		Task<SuperBillDiagnosisBodyParts> PostSuperBillDiagnosticTest(SuperBillDiagnosisBodyParts superBillDiagnosisBodyParts);
        /// <summary>
        /// Supers the bill existing diagnostic tests.
        /// </summary>
        /// <returns>The bill existing diagnostic tests.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<SuperBillDiagnosticTestsList> SuperBillExistingDiagnosticTests(int AppointmentId);
        /// <summary>
        /// Supers the bill existing work status.
        /// </summary>
        /// <returns>The bill existing work status.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<SupBillWorkStatus> SuperBillExistingWorkStatus(int AppointmentId);
        /// <summary>
        /// Supers the bill treatment summary CPT codes.
        /// </summary>
        /// <returns>The bill treatment summary CP.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="visitTreatmentSummaryCptCodeSearchString">Visit treatment summary cpt code search string.</param>
        /// <param name="DisplayMode">If set to <c>true</c> display mode.</param>
		Task<SurgeryList> SuperBillTreatmentSummaryCPTCodes(int AppointmentId, string visitTreatmentSummaryCptCodeSearchString, bool DisplayMode);
        /// <summary>
        /// Gets the super bill X ray CPT codes.
        /// </summary>
        /// <returns>The super bill X ray CPT codes.</returns>
        /// <param name="searchStr">Search string.</param>
		Task<SurgeryList> GetSuperBillXRayCPTCodes(string searchStr);
        /// <summary>
        /// Supers the bill diagnosis and progress list.
        /// </summary>
        /// <returns>The bill diagnosis and progress list.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<SupBIllExistDiagnosisAndProgress> SuperBillDiagnosisAndProgressList(long? AppointmentId);
        /// <summary>
        /// Gets the disability types.
        /// </summary>
        /// <returns>The disability types.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<DisabilityTypeList> GetDisabilityTypes(long? AppointmentId);
        /// <summary>
        /// Gets the degree of disability list.
        /// </summary>
        /// <returns>The degree of disability list.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<DegreeOfDisabilityList> GetDegreeOfDisabilityList(long? AppointmentId);
        /// <summary>
        /// Chiefs the complaint body part progress list.
        /// </summary>
        /// <returns>The complaint body part progress list.</returns>
		Task<ChiefComplaintBodyPartProgressList> ChiefComplaintBodyPartProgressList();
        /// <summary>
        /// Supers the bill existing diagnosis.
        /// </summary>
        /// <returns>The bill existing diagnosis.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<SupBillDiagnosisList> SuperBillExistingDiagnosis(int AppointmentId);
        /// <summary>
        /// Gets the super bill data for print.
        /// </summary>
        /// <returns>The super bill data for print.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SuperBillModel> GetSuperBillDataForPrint(int? AppointmentId, long? SuperBillDetailsId);
        /// <summary>
        /// Gets the appointment super bill PDF.
        /// </summary>
        /// <returns>The appointment super bill PDF.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<SuperbillPDF> GetAppointmentSuperBillPDF(int AppointmentId);
        /// <summary>
        /// Submits the super bill.
        /// </summary>
        /// <returns>The super bill.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
        /// <param name="CreatedBy">Created by.</param>
        /// <param name="isDictationTobeCompleted">If set to <c>true</c> is dictation tobe completed.</param>
		Task<SuperbillPDF> SubmitSuperBill(long? AppointmentId, long? SuperBillDetailsId, long? CreatedBy, int? isDictationTobeCompleted);
        /// <summary>
        /// Bodies the part pain type and pain level list.
        /// </summary>
        /// <returns>The part pain type and pain level list.</returns>
		Task<BodyPartPainTypeAndPainLevelLists> BodyPartPainTypeAndPainLevelList();
        /// <summary>
        /// Posts the super bill diagnosis and progress.
        /// </summary>
        /// <returns>The super bill diagnosis and progress.</returns>
        /// <param name="superBillDiagnosisAndProgressList">Super bill diagnosis and progress list.</param>
		Task<SuperBillDiagnosisAndProgressListViewModel> PostSuperBillDiagnosisAndProgress(SuperBillDiagnosisAndProgressListViewModel superBillDiagnosisAndProgressList);
        /// <summary>
        /// Gets the super bill diagnosis.
        /// </summary>
        /// <returns>The super bill diagnosis.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SuperBillDiagnosisInfo> GetSuperBillDiagnosis (long? SuperBillDetailsId);
        /// <summary>
        /// Gets the super bill diagnostic tests.
        /// </summary>
        /// <returns>The super bill diagnostic tests.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SuperBillDiagnosticTestsList> GetSuperBillDiagnosticTests (long? SuperBillDetailsId);
        /// <summary>
        /// Gets the super bill recommended treatment plan.
        /// </summary>
        /// <returns>The super bill recommended treatment plan.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SupBillPlannedAppointments> GetSuperBillRecommendedTreatmentPlan (long? SuperBillDetailsId);
        /// <summary>
        /// Gets the super bill work status.
        /// </summary>
        /// <returns>The super bill work status.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SupBillWorkStatus> GetSuperBillWorkStatus (long? SuperBillDetailsId);
        /// <summary>
        /// Gets the treatment summary.
        /// </summary>
        /// <returns>The treatment summary.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SurgeryList> GetTreatmentSummary (long? SuperBillDetailsId);
        /// <summary>
        /// Gets the X ray CPT codes.
        /// </summary>
        /// <returns>The X ray CPT codes.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SurgeryList> GetXRayCPTCodes (long? SuperBillDetailsId);
        /// <summary>
        /// Gets the sup bill existing diagnosis and progress.
        /// </summary>
        /// <returns>The sup bill existing diagnosis and progress.</returns>
        /// <param name="SuperBillDetailsId">Super bill details identifier.</param>
		Task<SupBIllExistDiagnosisAndProgress> GetSupBillExistingDiagnosisAndProgress (long? SuperBillDetailsId);
	}
}
