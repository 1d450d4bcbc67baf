using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
	/// <summary>
	/// Quick appointment service interface
	/// </summary>
	public interface IQuickAppointmentService
	{
		/// <summary>
		/// Gets the quick appointment case types.
		/// </summary>
		/// <returns>The quick appointment case types.</returns>
		Task<CaseTypeList> GetQuickAppointmentCaseTypes();
		/// <summary>
		/// Gets the quick appointment case type states.
		/// </summary>
		/// <returns>The quick appointment case type states.</returns>
		Task<States> GetQuickAppointmentCaseTypeStates();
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
		/// Gets the appointment time slots.
		/// </summary>
		/// <returns>The appointment time slots.</returns>
		Task<AppointmentTimeSoltList> GetAppointmentTimeSlots();
		/// <summary>
		/// Posts the quick appointment.
		/// </summary>
		/// <returns>The quick appointment.</returns>
		/// <param name="quickAppointment">Quick appointment.</param>
		Task<PostQuickAppointment> PostQuickAppointment(PostQuickAppointment quickAppointment);
		/// <summary>
		/// Gets the search for existing patient.
		/// </summary>
		/// <returns>The search for existing patient.</returns>
		/// <param name="PatientSearchModelJson">Patient search model json.</param>
		Task<QuickAppointmentPatientList> GetSearchForExistingPatient(string PatientSearchModelJson);
		/// <summary>
		/// Gets the quick appointment appointment types.
		/// </summary>
		/// <returns>The quick appointment appointment types.</returns>
		Task<AppointmentTypeModel> GetQuickAppointmentAppointmentTypes();
	}
}
