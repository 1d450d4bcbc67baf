using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;
using Newtonsoft.Json;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// REST calls of the superbill screens (the SuperBills endpoints of UrlConstants). Search
    /// strings are escaped before they go into the URL.
    /// </summary>
    public class SuperbillService : ISuperbillService
    {
        protected readonly IRESTService _restService;
        public SuperbillService(IRESTService restService)
        {
            _restService = restService;
        }

        public async Task<SuperBillSectionList> GetSuperBillSections(long? AppointmentId)
        {
            return await _restService.GetData<SuperBillSectionList>(string.Format(UrlConstants.SuperbillSectionsAPI, AppointmentId));
        }

        public async Task<SupBillPatientDemographics> GetSuperBillPatientDemographics(int AppointmentId, int TimeZoneOffset)
        {
            return await _restService.GetData<SupBillPatientDemographics>(string.Format(UrlConstants.SuperbillPatientDemographicsAPI, AppointmentId, TimeZoneOffset));
        }

        public async Task<ChiefComplaintBodyPartList> GetChiefComplaintBodyParts()
        {
            return await _restService.GetData<ChiefComplaintBodyPartList>(UrlConstants.GetChiefComplaintBodyPartsAPI);
        }

        public async Task<ChiefComplaintBodyPartSideList> ChiefComplaintBodyPartSideList()
        {
            return await _restService.GetData<ChiefComplaintBodyPartSideList>(UrlConstants.ChiefComplaintBodyPartSideListAPI);
        }

        public async Task<ProblemsList> SearchProblemTag(string na)
        {
            return await _restService.GetData<ProblemsList>(string.Format(UrlConstants.SearchProblemTagAPI, System.Uri.EscapeDataString(na ?? string.Empty)));
        }

        public async Task<SuperBillDiagnosisBodyParts> PostSuperBillDiagnosis(SuperBillDiagnosisBodyParts superBillDiagnosisBodyParts)
        {
            string requestString = JsonConvert.SerializeObject(superBillDiagnosisBodyParts);
            return await _restService.PostData<SuperBillDiagnosisBodyParts>(UrlConstants.PostSuperBillDiagnosisAPI, requestString);
        }

        public async Task<SpecialistMemberList> GetSpecialistMembersForSupBill(string na, int val)
        {
            return await _restService.GetData<SpecialistMemberList>(string.Format(UrlConstants.GetSpecialistMembersForSupBillAPI, System.Uri.EscapeDataString(na ?? string.Empty), val));
        }

        public async Task<SuperBillPlannedAppointments> PostSuperBillPlannedAppointments(SuperBillPlannedAppointments supBillPlannedAppointments)
        {
            string requestString = JsonConvert.SerializeObject(supBillPlannedAppointments);
            return await _restService.PostData<SuperBillPlannedAppointments>(UrlConstants.SaveSupBillPlannedAppointmentsAPI, requestString);
        }

        public async Task<SupBillWorkStatus> SaveSuperBillDetails(SupBillWorkStatus supBillWorkStatus)
        {
            string requestString = JsonConvert.SerializeObject(supBillWorkStatus);
            return await _restService.PostData<SupBillWorkStatus>(UrlConstants.SaveSuperBillDetailsAPI, requestString);
        }

        public async Task<TreatmentSummary> PostSuperBillTreatmentSummary(TreatmentSummary surgery)
        {
            string requestString = JsonConvert.SerializeObject(surgery);
            return await _restService.PostData<TreatmentSummary>(UrlConstants.InsSupBillTreatmentSummaryAPI, requestString);
        }

        public async Task<Surgery> SaveSuperBillNotes(Surgery surgery)
        {
            string requestString = JsonConvert.SerializeObject(surgery);
            return await _restService.PostData<Surgery>(UrlConstants.SaveSuperBillNotesAPI, requestString);
        }

        public async Task<SuperBillDiagnosisBodyParts> PostSuperBillDiagnosticTest(SuperBillDiagnosisBodyParts superBillDiagnosisBodyParts)
        {
            string requestString = JsonConvert.SerializeObject(superBillDiagnosisBodyParts);
            return await _restService.PostData<SuperBillDiagnosisBodyParts>(UrlConstants.InsertSupBillDiagnosticTestAPI, requestString);
        }

        public async Task<SuperBillDiagnosticTestsList> SuperBillExistingDiagnosticTests(int AppointmentId)
        {
            return await _restService.GetData<SuperBillDiagnosticTestsList>(string.Format(UrlConstants.SuperBillExistingDiagnosticTestsAPI, AppointmentId));
        }

        public async Task<SupBillWorkStatus> SuperBillExistingWorkStatus(int AppointmentId)
        {
            return await _restService.GetData<SupBillWorkStatus>(string.Format(UrlConstants.SuperBillExistingWorkStatusAPI, AppointmentId));
        }

        /// <summary>
        /// The URL takes the search string first, then the appointment and the display mode
        /// (a bool, written True or False).
        /// </summary>
        public async Task<SurgeryList> SuperBillTreatmentSummaryCPTCodes(int AppointmentId, string visitTreatmentSummaryCptCodeSearchString, bool DisplayMode)
        {
            return await _restService.GetData<SurgeryList>(string.Format(UrlConstants.SuperBillTreatmentSummaryCPTCodesAPI, System.Uri.EscapeDataString(visitTreatmentSummaryCptCodeSearchString ?? string.Empty), AppointmentId, DisplayMode));
        }

        public async Task<SurgeryList> GetSuperBillXRayCPTCodes(string searchStr)
        {
            return await _restService.GetData<SurgeryList>(string.Format(UrlConstants.GetSuperBillXRayCPTCodesAPI, System.Uri.EscapeDataString(searchStr ?? string.Empty)));
        }

        public async Task<SupBIllExistDiagnosisAndProgress> SuperBillDiagnosisAndProgressList(long? AppointmentId)
        {
            return await _restService.GetData<SupBIllExistDiagnosisAndProgress>(string.Format(UrlConstants.SuperBillDiagnosisAndProgressListAPI, AppointmentId));
        }

        public async Task<DisabilityTypeList> GetDisabilityTypes(long? AppointmentId)
        {
            return await _restService.GetData<DisabilityTypeList>(string.Format(UrlConstants.GetDisabilityTypesAPI, AppointmentId));
        }

        public async Task<DegreeOfDisabilityList> GetDegreeOfDisabilityList(long? AppointmentId)
        {
            return await _restService.GetData<DegreeOfDisabilityList>(string.Format(UrlConstants.GetDegreeOfDisabilityListAPI, AppointmentId));
        }

        public async Task<ChiefComplaintBodyPartProgressList> ChiefComplaintBodyPartProgressList()
        {
            return await _restService.GetData<ChiefComplaintBodyPartProgressList>(UrlConstants.ChiefComplaintBodyPartProgressListAPI);
        }

        public async Task<SupBillDiagnosisList> SuperBillExistingDiagnosis(int AppointmentId)
        {
            return await _restService.GetData<SupBillDiagnosisList>(string.Format(UrlConstants.SuperBillExistingDiagnosisAPI, AppointmentId));
        }

        public async Task<SuperBillModel> GetSuperBillDataForPrint(int? AppointmentId, long? SuperBillDetailsId)
        {
            return await _restService.GetData<SuperBillModel>(string.Format(UrlConstants.GetSuperBillDataForPrintAPI, AppointmentId, SuperBillDetailsId));
        }

        public async Task<SuperbillPDF> GetAppointmentSuperBillPDF(int AppointmentId)
        {
            return await _restService.GetData<SuperbillPDF>(string.Format(UrlConstants.GetSuperBillPDFAPI, AppointmentId));
        }

        /// <summary>
        /// Generates the superbill document; a GET with every value in the query.
        /// </summary>
        public async Task<SuperbillPDF> SubmitSuperBill(long? AppointmentId, long? SuperBillDetailsId, long? CreatedBy, int? isDictationTobeCompleted)
        {
            return await _restService.GetData<SuperbillPDF>(string.Format(UrlConstants.SubmitSuperBillAPI, AppointmentId, SuperBillDetailsId, CreatedBy, isDictationTobeCompleted));
        }

        public async Task<BodyPartPainTypeAndPainLevelLists> BodyPartPainTypeAndPainLevelList()
        {
            return await _restService.GetData<BodyPartPainTypeAndPainLevelLists>(UrlConstants.BodyPartPainTypeAndPainLevelListAPI);
        }

        public async Task<SuperBillDiagnosisAndProgressListViewModel> PostSuperBillDiagnosisAndProgress(SuperBillDiagnosisAndProgressListViewModel superBillDiagnosisAndProgressList)
        {
            string requestString = JsonConvert.SerializeObject(superBillDiagnosisAndProgressList);
            return await _restService.PostData<SuperBillDiagnosisAndProgressListViewModel>(UrlConstants.PostSuperBillDiagnosisAndProgressAPI, requestString);
        }

        public async Task<SuperBillDiagnosisInfo> GetSuperBillDiagnosis(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SuperBillDiagnosisInfo>(string.Format(UrlConstants.GetSuperBillDiagnosis, SuperBillDetailsId));
        }

        public async Task<SuperBillDiagnosticTestsList> GetSuperBillDiagnosticTests(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SuperBillDiagnosticTestsList>(string.Format(UrlConstants.GetSuperBillDiagnosticTests, SuperBillDetailsId));
        }

        public async Task<SupBillPlannedAppointments> GetSuperBillRecommendedTreatmentPlan(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SupBillPlannedAppointments>(string.Format(UrlConstants.GetSuperBillRecommendedTreatmentPlanAPI, SuperBillDetailsId));
        }

        public async Task<SupBillWorkStatus> GetSuperBillWorkStatus(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SupBillWorkStatus>(string.Format(UrlConstants.GetSuperBillWorkStatusAPI, SuperBillDetailsId));
        }

        public async Task<SurgeryList> GetTreatmentSummary(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SurgeryList>(string.Format(UrlConstants.GetTreatmentSummaryAPI, SuperBillDetailsId));
        }

        public async Task<SurgeryList> GetXRayCPTCodes(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SurgeryList>(string.Format(UrlConstants.GetXRayCPTCodesAPI, SuperBillDetailsId));
        }

        public async Task<SupBIllExistDiagnosisAndProgress> GetSupBillExistingDiagnosisAndProgress(long? SuperBillDetailsId)
        {
            return await _restService.GetData<SupBIllExistDiagnosisAndProgress>(string.Format(UrlConstants.GetSupBillExistingDiagnosisAndProgressAPI, SuperBillDetailsId));
        }
    }
}
