/*
 * Handles provider schedule work: searching schedules, fetching a transcription document,
 * approving or rejecting a transcription, updating an appointment's status and viewing a
 * superbill. Reads build query URLs for GetData, and writes serialize the given model with
 * Newtonsoft.Json and post it with both PostData flags set to false. All calls share the one
 * injected IRESTService, and no other state is kept.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Dratador.Mobile.Core.Services.API
{
    public class ScheduleService : IScheduleService
    {
        protected readonly IRESTService _restService;
        public ScheduleService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// The schedule search model goes into the query as an escaped JSON value.
        /// </summary>
        public async Task<ScheduleResponse> GetSchedules(string SearchModelJson)
        {
            // A null search model becomes an empty SearchModelJson value instead of raising an
            // exception.
            return await _restService.GetData<ScheduleResponse>(string.Format("https://qaapi.patientportal.example/api/Patient/ProviderSchedules?SearchModelJson={0}", Uri.EscapeDataString(SearchModelJson ?? string.Empty)));
        }

        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId, int TranscriptionId, int DictationTypeId)
        {
            // All three parameters are non-nullable ints, so each one always appears; for example,
            // 10, 4 and 2 give AppointmentId=10&TranscriptionId=4&DictationTypeId=2.
            return await _restService.GetData<TranscriptionFileInfo>(string.Format("https://qaapi.patientportal.example/api/Patient/GetTrascriptionDoc?AppointmentId={0}&TranscriptionId={1}&DictationTypeId={2}",
               AppointmentId, TranscriptionId, DictationTypeId));
        }

        public async Task<Dictation> ApproveRejectTranscription(Dictation TranscriptionInfo)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(TranscriptionInfo);
            // Approval and rejection share one route; the decision travels inside the posted
            // Dictation model.
            return await _restService.PostData<Dictation>("https://qaapi.patientportal.example/api/Patient/ApproveOrRejectTranscription", _jsonData, false, false);
        }

        public async Task<UpdateAppointmentStatus> PostUpdateAppointmentStatus(UpdateAppointmentStatus UpdateAppointmentStaus)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(UpdateAppointmentStaus);
            // The reply is read as UpdateAppointmentStatus, the same type that was sent.
            return await _restService.PostData<UpdateAppointmentStatus>("https://qaapi.patientportal.example/api/Patient/UpdAppointmentSurgeryStatus", _jsonData, false, false);
        }

        public async Task<Attachment> GetSuperBillDocument(int? PatientId, int? AppointmentId, int? Episodeid, int? MemberId)
        {
            // All four ids are nullable ints, so any null leaves an empty value; for example,
            // PatientId 8 with the rest null gives
            // PatientId=8&AppointmentId=&Episodeid=&MemberId=.
            return await _restService.GetData<Attachment>(string.Format("https://qaapi.patientportal.example/api/Patient/ViewSuperBills?PatientId={0}&AppointmentId={1}&Episodeid={2}&MemberId={3}",
                PatientId, AppointmentId, Episodeid, MemberId));
        }

       
    }
}
