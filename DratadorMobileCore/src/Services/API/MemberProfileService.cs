/*
 * Wraps the portal API's account and patient endpoints. Each method builds one URL, putting ids
 * into the query string for reads, and passes it to the injected IRESTService. Reads go through
 * GetData with both flags false. Writes serialize the model with Newtonsoft's JsonConvert and go
 * through PostData with flags false and true. Each method awaits that single call and returns the
 * deserialized result as is. The class keeps no state of its own beyond the shared REST service,
 * so the methods do not depend on each other or on call order.
 */
using System;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.Services.API
{
    public class MemberProfileService : IMemberProfileService
    {
        /// <summary>
        /// The only dependency. It is set once in the constructor and shared by every method, so
        /// whatever the REST service does with headers, errors or authentication applies to all of
        /// these calls.
        /// </summary>
        protected readonly IRESTService _restService;
        public MemberProfileService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// Reads the account profile as a MemberSignUp. The same model type is what
        /// PostMemberProfileInfo sends and receives.
        /// </summary>
        public async Task<MemberSignUp> GetMemberProfileInfo(long MemberId)
        {
            // The id is formatted straight into the query. A MemberId of 42 gives
            // ".../GetMemberProfileInfo/?memberId=42".
            string Url = string.Format("https://qaapi.patientportal.example/api/Account/GetMemberProfileInfo/?memberId={0}", MemberId);
            MemberSignUp memberModel = await _restService.GetData<MemberSignUp>(Url, false, false);
            return memberModel;
        }

        public async Task<MemberSignUp> PostMemberProfileInfo(MemberSignUp Member)
        {
            string Url = "https://qaapi.patientportal.example/api/Account/PostMemberProfileInfo";
            // The whole MemberSignUp is serialized into the request body. The returned object is
            // the server's reply, not the instance passed in.
            MemberSignUp memberModel = await _restService.PostData<MemberSignUp>(Url, JsonConvert.SerializeObject(Member), false, true);
            return memberModel;
        }

        public async Task<MemberPhoto> PostMemberProfilePic(MemberPhoto Member)
        {
            string Url = "https://qaapi.patientportal.example/api/Account/PostMemberPhotoData";
            MemberPhoto memberModel = await _restService.PostData<MemberPhoto>(Url, JsonConvert.SerializeObject(Member), false, true);
            return memberModel;
        }

        /// <summary>
        /// The deleted account is identified by the DeviceInfo that is posted. The result is
        /// whatever DeviceInfo the server sends back.
        /// </summary>
        public async Task<DeviceInfo> MemberDeleteAccount(DeviceInfo deviceInfo)
        {
   
            string Url = "https://qaapi.patientportal.example/api/Account/DeleteAccount";
            // Only the local parameter is reassigned to the reply. A caller still holding the
            // object it passed keeps that original instance.
            deviceInfo = await _restService.PostData<DeviceInfo>(Url, JsonConvert.SerializeObject(deviceInfo), false, true);
            return deviceInfo;
        }

        /// <summary>
        /// Photo deletion goes through a POST with the MemberPhoto as the body. The reply is read
        /// as a generic APIResponse rather than a photo.
        /// </summary>
        public async Task<APIResponse> DeleteMemberProfilePhoto(MemberPhoto Member)
        {
            string Url = "https://qaapi.patientportal.example/api/Account/DeleteMemberPhoto";
            APIResponse apiResponse = await _restService.PostData<APIResponse>(Url, JsonConvert.SerializeObject(Member), false, true);
            return apiResponse;
        }
        public async Task<APIResponse> UpdatePassword(UpdatePassword updatePasswordInfo)
        {
            string Url = "https://qaapi.patientportal.example/api/Account/UpdateProfilePassword";
            APIResponse apiResponse = await _restService.PostData<APIResponse>(Url, JsonConvert.SerializeObject(updatePasswordInfo), false, true);
            return apiResponse;
        }

        /// <summary>
        /// Loads the dashboard for one episode. GetAppointmentAssesments returns the same
        /// PatientPortalDashboardViewModel type from a different endpoint.
        /// </summary>
        public async Task<PatientPortalDashboardViewModel> GetPatientHealthDetails(long EpisodeId)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientPortalDashboard?EpisodeId={0}", EpisodeId);
            PatientPortalDashboardViewModel patientModelData = await _restService.GetData<PatientPortalDashboardViewModel>(Url, false, false);
            return patientModelData;
        }

        /// <summary>
        /// PhysicalFileName is escaped before it goes into the URL, so a name containing '&amp;',
        /// '#', '?' or spaces stays whole.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientDiagnosticTestDocumentFile(string PhysicalFileName)
        {
            // A null PhysicalFileName is turned into an empty string first, so the request still
            // goes out as "PhysicalFileName=" with no value.
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetDiagnosticTestDocumentsForPatientPortal?PhysicalFileName={0}", Uri.EscapeDataString(PhysicalFileName ?? string.Empty));
            EpisodeDocument patientModelData = await _restService.GetData<EpisodeDocument>(Url, false, false);
            return patientModelData;
        }

        /// <summary>
        /// Lists the documents of one diagnostic test. A document from that list is then fetched by
        /// its file name through GetPatientDiagnosticTestDocumentFile.
        /// </summary>
        public async Task<EpisodeDocumentList> GetPatientLabReportList(long EpisodeDiagnosticTestId)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetDiagnosticTestDocumentsListForPatientPortal?EpisodeDiagnosticTestId={0}", EpisodeDiagnosticTestId);
            EpisodeDocumentList episodeDocumentList = await _restService.GetData<EpisodeDocumentList>(Url, false, false);
            return episodeDocumentList;
        }

        public async Task<EpisodeDocument> GetPatientAppointmentDocuments(int episodeId, int patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId)
        {
            // memberId is sent as ProviderId. Null nullable ints format as empty text, so
            // episodeId 5, patientId 9, memberId null gives
            // "...PatientId=9&TreatementDate=...&ProviderId=&EpisodeAudioTransctptionId=".
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/ViewMedicaReport?EpisodeId={0}&PatientId={1}&TreatementDate={2}&ProviderId={3}&EpisodeAudioTransctptionId={4}", episodeId, patientId, appointmentDate, memberId, episodeAudioTranscriptionId);
            EpisodeDocument episodeDocument = await _restService.GetData<EpisodeDocument>(Url, false, false);
            return episodeDocument;
        }
        public async Task<Patient> PostUpdatePatientPortalDemographics(Patient patient)
        {
            string Url = "https://qaapi.patientportal.example/api/Patient/InsertUpdatePatientPortalDemographics";
            // Demographics are written as a full Patient object. The method returns the Patient
            // the server sends back.
            Patient patientModel = await _restService.PostData<Patient>(Url, JsonConvert.SerializeObject(patient), false, true);
            return patientModel;
        }
        public async Task<PatientProfileModel> GetPatientDemographicsDetails(long MemberId)
        {
            // Looks the profile up by MemberId, while GetPatientInsuranceDetails below is keyed by
            // PatientId.
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientProfile?MemberId={0}", MemberId);
            PatientProfileModel memberModel = await _restService.GetData<PatientProfileModel>(Url, false, false);
            return memberModel;
        }

        public async Task<PatientPayers> GetPatientInsuranceDetails(long PatientId)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientPayerList?PatientId={0}", PatientId);
            PatientPayers patientPayers = await _restService.GetData<PatientPayers>(Url, false, false);
            return patientPayers;
        }
        public async Task<PatientPortalDashboardViewModel> GetAppointmentAssesments(long? episodeId, int? episodeAppointmentId)
        {
            // A null episodeId or episodeAppointmentId is formatted as an empty value. For
            // example, null and 3 give "EpisodeId=&EpisodeAppointmentId=3".
            string Url = string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetAppointmentAssesments?EpisodeId={0}&EpisodeAppointmentId={1}", episodeId, episodeAppointmentId);
            PatientPortalDashboardViewModel appointment = await _restService.GetData<PatientPortalDashboardViewModel>(Url, false, false);
            return appointment;
        }
    }
}
