/*
 * Wraps the server's dictation endpoints for the rest of the app. Each method takes a URL template
 * from MobileServices.DictationServices. It then either fills ids and names into it with
 * string.Format and issues a GET, or serializes its argument to JSON with Json.NET and issues a
 * POST. The injected IRESTService's reply comes back deserialized to the stated type. The class
 * holds no state beyond that service, so the calls are independent and can be made in any order.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;

using Newtonsoft.Json;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Services.API
{
    public class DictationService : IDictationService
    {
        /// <summary>
        /// Injected once and stored as given with no null check. Every call in the class goes
        /// through it, so a null service fails with a NullReferenceException on the first request,
        /// not at construction.
        /// </summary>
        protected readonly IRESTService _restService;
        public DictationService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }
        /// <summary>
        /// The whole Dictation is sent as the JSON body, and the server's reply is read back as a
        /// new Dictation. A null argument serializes to the literal null.
        /// </summary>
        public async Task<Dictation> PostDictation(Dictation DictationRequest)
        {
            string requestString = JsonConvert.SerializeObject(DictationRequest);
            return await _restService.PostData<Dictation>(MobileServices.DictationServices.PostDictationData, requestString);

        }
        /// <summary>
        /// Same shape as PostDictation; only the endpoint template differs.
        /// </summary>
        public async Task<Dictation> PostExternalDictation(Dictation DictationRequest)
        {
            string requestString = JsonConvert.SerializeObject(DictationRequest);
            return await _restService.PostData<Dictation>(MobileServices.DictationServices.PostExternalDictationData, requestString);

        }
        /// <summary>
        /// Either id may be null, because string.Format writes a null argument as empty text. With
        /// DictationId null and AppointmentId 42, the two slots become an empty string and 42.
        /// </summary>
        public async Task<List<Dratador.Mobile.Core.Model.DB.Dictation>> GetDictaionAudioFiles(int? DictationId,int? AppointmentId)
        {
            return await _restService.GetData<List<Dratador.Mobile.Core.Model.DB.Dictation>>(string.Format(MobileServices.DictationServices.GetDictationAudioFile, DictationId, AppointmentId));
        }
        /// <summary>
        /// Only LoggedInMemberId is nullable here. GetDictaionCount takes the same three values, so
        /// a list and its count can be asked for the same episode, appointment and member.
        /// </summary>
        public async Task<List<Dratador.Mobile.Core.Model.DB.Dictation>> GetPreviousDictaionAudioFiles(int EpisodeId,int Appointmentid,int? LoggedInMemberId)
        {
            return await _restService.GetData<List<Dratador.Mobile.Core.Model.DB.Dictation>>(string.Format(MobileServices.DictationServices.GetPreviousDictationAudioFiles, EpisodeId, Appointmentid,LoggedInMemberId));
        }

        /// <summary>
        /// MemberId is formatted as a number, while PageIndex is a string and goes into the URL
        /// unescaped.
        /// </summary>
        public async Task<List<Dratador.Mobile.Core.Model.DB.Dictation>> GetExternalDictaionAudioFiles(long MemberId, string PageIndex)
        {
            return await _restService.GetData<List<Dratador.Mobile.Core.Model.DB.Dictation>>(string.Format(MobileServices.DictationServices.GetExternalDictationAudioFile, MemberId,PageIndex));
        }
        /// <summary>
        /// The file name is escaped before it is inserted into the URL, so names with reserved URL
        /// characters stay whole.
        /// </summary>
        public async Task<string> GetDictationAudioFile(string fileName)
        {
            // The ?? is needed because Uri.EscapeDataString throws on null. A null name becomes an
            // empty path part instead, and a name such as note 1.wav becomes note%201.wav.
            return await _restService.GetData<string>(string.Format(MobileServices.DictationServices.DownloadDictationFile, Uri.EscapeDataString(fileName ?? string.Empty)));
        }

        /// <summary>
        /// Posts the full Dictation, not only a status field, and reads the reply back as a
        /// Dictation.
        /// </summary>
        public async Task<Dictation> UpdateDictationStatus(Dictation DictationRequest)
        {
            string requestString = JsonConvert.SerializeObject(DictationRequest);
            return await _restService.PostData<Dictation>(MobileServices.DictationServices.UpdateDictationStatus, requestString);

        }
        public async Task<SuperbillPDF> GetAppointmentSuperBillPDF(int? AppointmentId)
        {
            return await _restService.GetData<SuperbillPDF>(string.Format(MobileServices.DictationServices.GetAppointmentSuperBillPDF, AppointmentId));
        }
        /// <summary>
        /// The list is sent as a JSON array, so two names become ["a.wav","b.wav"]. A null list is
        /// sent as null. The reply is read as DictationFileNames.
        /// </summary>
        public async Task<DictationFileNames> ValidateDictationFileUploadToServer(List<string> FileNames)
        {
            string requestString = JsonConvert.SerializeObject(FileNames);
            return await _restService.PostData<DictationFileNames>(MobileServices.DictationServices.ValidateDictationFileUploadToServer, requestString);
        }
        public async Task<AttachmentList> GetManualDictationPhotos(int dictationId)
        {
            return await _restService.GetData<AttachmentList>(string.Format(MobileServices.DictationServices.GetManualDictationPhotos, dictationId));
        }
        public async Task<DictationAttachmentNames> GetDictationPhotoNameList(int dictationId)
        {
            return await _restService.GetData<DictationAttachmentNames>(string.Format(MobileServices.DictationServices.GetDictationPhotoNameList, dictationId));
        }
        public async Task<Dratador.Mobile.Core.Model.Attachment> GetDicatationAttachment(string FileName)
        {
            // Escaped the same way as GetDictationAudioFile, so a null FileName yields an empty
            // segment instead of an exception.
            return await _restService.GetData<Dratador.Mobile.Core.Model.Attachment>(string.Format(MobileServices.DictationServices.GetDictationAttachment, Uri.EscapeDataString(FileName ?? string.Empty)));
        }

        public async Task<APIResponse> PostTranscriptionStatFile(TranscriptionIsStatFile TranscriptionIsStatFileRequest)
        {
            string requestString = JsonConvert.SerializeObject(TranscriptionIsStatFileRequest);
            return await _restService.PostData<APIResponse>(MobileServices.DictationServices.PostTranscriptionStatFile, requestString);

        }

        public async Task<MemberPhoto> GetPatientProfileImage(string PatientProfileImageName)
        {
            // Applies the same null-to-empty and escaping steps as the file downloads above.
            return await _restService.GetData<MemberPhoto>(string.Format(MobileServices.DictationServices.PatientProfileImage, Uri.EscapeDataString(PatientProfileImageName ?? string.Empty)));
        }
        public async Task<DictationCountModel> GetDictaionCount(int EpisodeId, int Appointmentid, int? LoggedInMemberId)
        {
            // A null LoggedInMemberId is written into the URL as empty text, as in the audio file
            // list above.
            return await _restService.GetData<DictationCountModel>(string.Format(MobileServices.DictationServices.GetDictationCount, 
                EpisodeId, Appointmentid, LoggedInMemberId));
        }
    }
}
