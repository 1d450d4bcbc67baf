using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Contracts.Services
{
	/// <summary>
	/// Patient appointment service interface
	/// </summary>
	public interface IPatientAppointmentService
	{
		/// <summary>
		/// Gets the patient recent provider list.
		/// </summary>
		/// <returns>The patient recent provider list.</returns>
		/// <param name="EpisodeId">Episode identifier.</param>
		Task<MembersList> GetPatientRecentProviderList(long? EpisodeId);
		/// <summary>
		/// Gets the body range.
		/// </summary>
		/// <returns>The body range.</returns>
		Task<ChiefComplaintBodyPartList> GetBodyRange();
		/// <summary>
		/// Gets the specialities.
		/// </summary>
		/// <returns>The specialities.</returns>
		Task<Specialities> GetSpecialities();
		/// <summary>
		/// Gets the providers for request appointment.
		/// </summary>
		/// <returns>The providers for request appointment.</returns>
		/// <param name="SearchModelJson">Search model json.</param>
		Task<MembersList> GetProvidersForRequestAppointment(string SearchModelJson);
		/// <summary>
		/// Gets the appointment time slots.
		/// </summary>
		/// <returns>The appointment time slots.</returns>
		Task<AppointmentTimeSoltList> GetAppointmentTimeSlots();
		/// <summary>
		/// Gets the patient appointment.
		/// </summary>
		/// <returns>The patient appointment.</returns>
		/// <param name="PatientId">Patient identifier.</param>
		Task<EpisodeAppointmentRequestList> GetPatientAppointment(long? PatientId);
		/// <summary>
		/// Gets the member locations for request appointment.
		/// </summary>
		/// <returns>The member locations for request appointment.</returns>
		/// <param name="MemberId">Member identifier.</param>
		/// <param name="SearchLocationString">Search location string.</param>
		Task<Locations> GetMemberLocationsForRequestAppointment(int? MemberId, string SearchLocationString);
		/// <summary>
		/// Gets the patient appointment past.
		/// </summary>
		/// <returns>The patient appointment past.</returns>
		/// <param name="SearchModelJson">Search model json.</param>
		Task<EpisodeAppointmentRequestList> GetPatientAppointmentPast(string SearchModelJson);
		/// <summary>
		/// Gets the patient appointment future.
		/// </summary>
		/// <returns>The patient appointment future.</returns>
		/// <param name="EpisodeId">Episode identifier.</param>
		Task<EpisodeAppointmentRequestList> GetPatientAppointmentFuture(long? EpisodeId);
		/// <summary>
		/// Gets the general appointment requests for patient.
		/// </summary>
		/// <returns>The general appointment requests for patient.</returns>
		/// <param name="PatientId">Patient identifier.</param>
		Task<GeneralAppointmentViewModel> GetGeneralAppointmentRequestsForPatient(long? PatientId);
		/// <summary>
		/// Saves the appointment request.
		/// </summary>
		/// <returns>The appointment request.</returns>
		/// <param name="appointmentPendingRequest">Appointment pending request.</param>
		Task<GeneralAppointmentRequest> SaveAppointmentRequest(GeneralAppointmentRequest appointmentPendingRequest);
		/// <summary>
		/// Updates the reschedule patient appointment.
		/// </summary>
		/// <returns>The reschedule patient appointment.</returns>
		/// <param name="postRescheduleAppointment">Post reschedule appointment.</param>
		Task<PostRescheduleAppointment> UpdateReschedulePatientAppointment(PostRescheduleAppointment postRescheduleAppointment);
		/// <summary>
		/// Updates the future appointment cancellation status.
		/// </summary>
		/// <returns>The future appointment cancellation status.</returns>
		/// <param name="postRescheduleAppointment">Post reschedule appointment.</param>
		Task<PostRescheduleAppointment> UpdateFutureAppointmentCancellationStatus(PostRescheduleAppointment postRescheduleAppointment);
		/// <summary>
		/// Updates the general appointment.
		/// </summary>
		/// <returns>The general appointment.</returns>
		/// <param name="generalAppointmentUpdate">General appointment update.</param>
		Task<GeneralAppointmentUpdate> UpdateGeneralAppointment(GeneralAppointmentUpdate generalAppointmentUpdate);
		/// <summary>
		/// Reschedules the patient requested appointment.
		/// </summary>
		/// <returns>The patient requested appointment.</returns>
		/// <param name="generalAppointmentUpdateRequest">General appointment update request.</param>
		Task<GeneralAppointmentUpdate> ReschedulePatientRequestedAppointment(GeneralAppointmentUpdate generalAppointmentUpdateRequest);
		/// <summary>
		/// Gets the provider appointment time slots.
		/// </summary>
		/// <returns>The provider appointment time slots.</returns>
		/// <param name="LocationId">Location identifier.</param>
		/// <param name="MemberId">Member identifier.</param>
		/// <param name="AppointmentDate">Appointment date.</param>
		Task<ProviderAvailableScheduleList> GetProviderAppointmentTimeSlots(int? LocationId, int? MemberId, string AppointmentDate);
		/// <summary>
		/// Gets the patient nearest locations.
		/// </summary>
		/// <returns>The patient nearest locations.</returns>
		/// <param name="Latitude">Latitude.</param>
		/// <param name="Longitude">Longitude.</param>
		/// <param name="LocationSearchString">Location search string.</param>
		Task<Locations> GetPatientNearestLocations(double? Latitude, double? Longitude, string LocationSearchString);
	}
}
