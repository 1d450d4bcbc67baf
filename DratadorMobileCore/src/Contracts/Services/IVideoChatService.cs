using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Video chat service interface
    /// </summary>
    public interface IVideoChatService
	{
        /// <summary>
        /// Gets the appointment video chat.
        /// </summary>
        /// <returns>The appointment video chat.</returns>
        /// <param name="sessionId">Session identifier.</param>
        /// <param name="MemberId">Member identifier.</param>
		Task<VideoChatModel> GetAppointmentVideoChat(string sessionId, long? MemberId);
		/// <summary>
		/// Posts the update cancel app status.
		/// </summary>
		/// <returns>The update cancel app status.</returns>
		/// <param name="videoSessionPostData">Video session post data.</param>
		Task<VideoSessionEndPostData> PostUpdateCancelAppStatus(VideoSessionEndPostData videoSessionPostData);
        /// <summary>
        /// Posts the reschedule tele medicine appointment.
        /// </summary>
        /// <returns>The reschedule tele medicine appointment.</returns>
        /// <param name="rescheduleAppointmentPostData">Reschedule appointment post data.</param>
		Task<RescheduleAppointmentPostData> PostRescheduleTeleMedicineAppointment(RescheduleAppointmentPostData rescheduleAppointmentPostData);
        /// <summary>
        /// Posts the reschedule tele medicine appointment later.
        /// </summary>
        /// <returns>The reschedule tele medicine appointment later.</returns>
        /// <param name="rescheduleAppointmentLaterPostData">Reschedule appointment later post data.</param>
		Task<RescheduleAppointmentLaterPostData> PostRescheduleTeleMedicineAppointmentLater(RescheduleAppointmentLaterPostData rescheduleAppointmentLaterPostData);
		/// <summary>
		/// Gets the appointment time slots.
		/// </summary>
		/// <returns>The appointment time slots.</returns>
		Task<AppointmentTimeSoltList> GetAppointmentTimeSlots();
        /// <summary>
        /// Gets the patient uploaded documents.
        /// </summary>
        /// <returns>The patient uploaded documents.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
		Task<PatientUploadDocuments> GetPatientUploadedDocuments(long? AppointmentId);
        /// <summary>
        /// Posts the patient documents.
        /// </summary>
        /// <returns>The patient documents.</returns>
        /// <param name="postPatientUploadedFiles">Post patient uploaded files.</param>
		Task<PatientDocumentPostData> PostPatientDocuments(PatientDocumentPostData postPatientUploadedFiles);
		/// <summary>
		/// Posts the virtual visit details.
		/// </summary>
		/// <returns>The virtual visit details.</returns>
		/// <param name="postVirtualVisitDetails">Post virtual visit details.</param>
		Task<bool> PostVirtualVisitDetails( VirtualVisitDetailsModel postVirtualVisitDetails );
		/// <summary>
		/// Gets the quick appointment appointment types.
		/// </summary>
		/// <returns>The quick appointment appointment types.</returns>
		Task<AppointmentTypeModel> GetQuickAppointmentAppointmentTypes();
        /// <summary>
        /// Gets the quick appointment practice locations.
        /// </summary>
        /// <returns>The quick appointment practice locations.</returns>
        /// <param name="MemberId">Member identifier.</param>
		Task<Locations> GetQuickAppointmentPracticeLocations(long MemberId);
        /// <summary>
        /// Gets the providers for practice locations.
        /// </summary>
        /// <returns>The providers for practice locations.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="PracticeLocationId">Practice location identifier.</param>
		Task<Providers> GetProvidersForPracticeLocations(long MemberId, long PracticeLocationId);
        /// <summary>
        /// Posts the quick appointment.
        /// </summary>
        /// <returns>The quick appointment.</returns>
        /// <param name="quickAppointment">Quick appointment.</param>
		Task<PostQuickAppointment> PostQuickAppointment(PostQuickAppointment quickAppointment);
	}
}
