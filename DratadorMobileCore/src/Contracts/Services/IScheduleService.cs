using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Schedule service interface
    /// </summary>
    public interface IScheduleService
    {
        /// <summary>
        /// Gets the schedules.
        /// </summary>
        /// <returns>The schedules.</returns>
        /// <param name="SearchModelJson">Search model json.</param>
        Task<ScheduleResponse> GetSchedules(string SearchModelJson);
        /// <summary>
        /// Gets the transcription file.
        /// </summary>
        /// <returns>The transcription file.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="TranscriptionId">Transcription identifier.</param>
        /// <param name="DictationTypeId">Dictation type identifier.</param>
        Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId, int TranscriptionId, int DictationTypeId);
        /// <summary>
        /// Approves the/reject transcription.
        /// </summary>
        /// <returns>The/reject transcription.</returns>
        /// <param name="TranscriptionInfo">Transcription info.</param>
        Task<Dictation> ApproveRejectTranscription(Dictation TranscriptionInfo);
        /// <summary>
        /// Posts the update appointment status.
        /// </summary>
        /// <returns>The update appointment status.</returns>
        /// <param name="UpdateAppointmentStaus">Update appointment staus.</param>
        Task<UpdateAppointmentStatus> PostUpdateAppointmentStatus(UpdateAppointmentStatus UpdateAppointmentStaus);
        /// <summary>
        /// Gets the super bill document.
        /// </summary>
        /// <returns>The super bill document.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="Episodeid">Episodeid.</param>
        /// <param name="MemberId">Member identifier.</param>
        Task<Attachment> GetSuperBillDocument(int? PatientId, int? AppointmentId, int? Episodeid, int? MemberId);
    }
}
