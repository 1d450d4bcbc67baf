using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Newtonsoft.Json;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// REST calls of a video visit: the session, its events and end, rescheduling, the documents
    /// shared during the call, and the follow-up booking (the quick appointment endpoints).
    /// </summary>
    public class VideoChatService : IVideoChatService
    {
        protected readonly IRESTService _restService;
        public VideoChatService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// A patient login passes a null MemberId, which formats as an empty ProviderId value.
        /// </summary>
        public async Task<VideoChatModel> GetAppointmentVideoChat(string sessionId, long? MemberId)
        {
            return await _restService.GetData<VideoChatModel>(string.Format(UrlConstants.GetAppointmentVideoChatApi, sessionId, MemberId));
        }

        public async Task<VideoSessionEndPostData> PostUpdateCancelAppStatus(VideoSessionEndPostData videoSessionPostData)
        {
            string requestString = JsonConvert.SerializeObject(videoSessionPostData);
            return await _restService.PostData<VideoSessionEndPostData>(UrlConstants.GetUpdateCancelAppStatusApi, requestString);
        }

        public async Task<RescheduleAppointmentPostData> PostRescheduleTeleMedicineAppointment(RescheduleAppointmentPostData rescheduleAppointmentPostData)
        {
            string requestString = JsonConvert.SerializeObject(rescheduleAppointmentPostData);
            return await _restService.PostData<RescheduleAppointmentPostData>(UrlConstants.PostRescheduleTelMedAppointmentApi, requestString);
        }

        public async Task<RescheduleAppointmentLaterPostData> PostRescheduleTeleMedicineAppointmentLater(RescheduleAppointmentLaterPostData rescheduleAppointmentLaterPostData)
        {
            string requestString = JsonConvert.SerializeObject(rescheduleAppointmentLaterPostData);
            return await _restService.PostData<RescheduleAppointmentLaterPostData>(UrlConstants.PostRescheduleTelMedAppointmentLaterApi, requestString);
        }

        /// <summary>
        /// The same limited slot list the quick appointment booking uses.
        /// </summary>
        public async Task<AppointmentTimeSoltList> GetAppointmentTimeSlots()
        {
            return await _restService.GetData<AppointmentTimeSoltList>(UrlConstants.GetLimitedAppointmentTimeSlotsApi);
        }

        public async Task<PatientUploadDocuments> GetPatientUploadedDocuments(long? AppointmentId)
        {
            return await _restService.GetData<PatientUploadDocuments>(string.Format(UrlConstants.GetPatientUploadedDocumentsApi, AppointmentId));
        }

        public async Task<PatientDocumentPostData> PostPatientDocuments(PatientDocumentPostData postPatientUploadedFiles)
        {
            string requestString = JsonConvert.SerializeObject(postPatientUploadedFiles);
            return await _restService.PostData<PatientDocumentPostData>(UrlConstants.PostPatientDocumentsApi, requestString);
        }

        /// <summary>
        /// True only when the answer's header says 200; a failed call (null) gives false.
        /// </summary>
        public async Task<bool> PostVirtualVisitDetails(VirtualVisitDetailsModel postVirtualVisitDetails)
        {
            string requestString = JsonConvert.SerializeObject(postVirtualVisitDetails);
            var response = await _restService.PostData<VirtualVisitDetailsModel>(UrlConstants.PostVirtualDetailsApi, requestString);
            return response?.Header != null && response.Header.StatusCode.Equals(200);
        }

        public async Task<AppointmentTypeModel> GetQuickAppointmentAppointmentTypes()
        {
            return await _restService.GetData<AppointmentTypeModel>(UrlConstants.GetAppointmentTypesForQuickAppointmentApi, true);
        }

        public async Task<Locations> GetQuickAppointmentPracticeLocations(long MemberId)
        {
            return await _restService.GetData<Locations>(string.Format(UrlConstants.GetQuickAppointmentPracticeLocationsApi, MemberId));
        }

        public async Task<Providers> GetProvidersForPracticeLocations(long MemberId, long PracticeLocationId)
        {
            return await _restService.GetData<Providers>(string.Format(UrlConstants.GetProvidersForPracticeLocationsApi, MemberId, PracticeLocationId));
        }

        public async Task<PostQuickAppointment> PostQuickAppointment(PostQuickAppointment quickAppointment)
        {
            string requestString = JsonConvert.SerializeObject(quickAppointment);
            return await _restService.PostData<PostQuickAppointment>(UrlConstants.PostQuickAppointmentDataApi, requestString);
        }
    }
}
