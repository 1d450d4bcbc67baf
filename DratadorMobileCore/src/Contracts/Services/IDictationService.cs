using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;
using DB = Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Dictation service.
    /// </summary>
    public interface IDictationService
    {
        /// <summary>
        /// Posts the dictation.
        /// </summary>
        /// <returns>The dictation.</returns>
        /// <param name="DictationRequest">Dictation request.</param>
        Task<Dictation> PostDictation(Dictation DictationRequest);

        /// <summary>
        /// Posts the external dictation.
        /// </summary>
        /// <returns>The external dictation.</returns>
        /// <param name="DictationRequest">Dictation request.</param>
        Task<Dictation> PostExternalDictation(Dictation DictationRequest);

        
        /// <summary>
        /// Gets the dictaion audio files.
        /// </summary>
        /// <returns>The dictaion audio files.</returns>
        /// <param name="DictationId">Dictation identifier.</param>
        /// <param name="AppointmentId">Appointment identifier.</param>
        Task<List<DB.Dictation>> GetDictaionAudioFiles(int? DictationId, int? AppointmentId);
        /// <summary>
        /// Gets the previous dictaion audio files.
        /// </summary>
        /// <returns>The previous dictaion audio files.</returns>
        /// <param name="EpisodeId">Episode identifier.</param>
        /// <param name="Appointmentid">Appointmentid.</param>
        /// <param name="LoggedInMemberId">Logged in member identifier.</param>
        Task<List<DB.Dictation>> GetPreviousDictaionAudioFiles(int EpisodeId, int Appointmentid,int? LoggedInMemberId = null);

        /// <summary>
        /// Gets the external dictaion audio files.
        /// </summary>
        /// <returns>The external dictaion audio files.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<List<DB.Dictation>> GetExternalDictaionAudioFiles(long MemberId,string PageIndex);

        /// <summary>
        /// Gets the dictation audio file.
        /// </summary>
        /// <returns>The dictation audio file.</returns>
        /// <param name="fileName">File name.</param>
        Task<string> GetDictationAudioFile(string fileName);

        /// <summary>
        /// Sends the whole dictation request and receives the updated dictation back.
        /// </summary>
        Task<Dictation> UpdateDictationStatus(Dictation DictationRequest);

        /// <summary>
        /// Returns the superbill PDF information for an appointment; the superbill validation
        /// message carries this same type.
        /// </summary>
        Task<SuperbillPDF> GetAppointmentSuperBillPDF(int? AppointmentId);

        /// <summary>
        /// Validates the dictation file upload to server.
        /// </summary>
        /// <returns>The dictation file upload to server.</returns>
        /// <param name="FileNames">File names.</param>
        Task<DictationFileNames> ValidateDictationFileUploadToServer(System.Collections.Generic.List<string> FileNames);

        /// <summary>
        /// Lists the photos attached to a manually created dictation.
        /// </summary>
        Task<AttachmentList> GetManualDictationPhotos(int dictationId);
        /// <summary>
        /// Returns only the names of the photos, not their content.
        /// </summary>
        Task<DictationAttachmentNames> GetDictationPhotoNameList(int dictationId);
        /// <summary>
        /// Fetches a single attachment by its file name.
        /// </summary>
        Task<Attachment> GetDicatationAttachment(string FileName);
        /// <summary>
        /// Posts a transcription stat-file flag and returns a generic API response.
        /// </summary>
        Task<APIResponse> PostTranscriptionStatFile(TranscriptionIsStatFile TranscriptionIsStatFileRequest);
        /// <summary>
        /// Looks up a patient image by its stored image name.
        /// </summary>
        Task<MemberPhoto> GetPatientProfileImage(string PatientProfileImageName);

        /// <summary>
        /// Gets the dictaion count.
        /// </summary>
        /// <returns>The dictaion count.</returns>
        /// <param name="EpisodeId">Episode identifier.</param>
        /// <param name="Appointmentid">Appointmentid.</param>
        /// <param name="LoggedInMemberId">Logged in member identifier.</param>
        Task<DictationCountModel> GetDictaionCount(int EpisodeId, int Appointmentid, int? LoggedInMemberId);
    }
}
