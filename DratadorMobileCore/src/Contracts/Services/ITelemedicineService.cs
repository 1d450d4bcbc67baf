using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
	/// <summary>
	/// Telemedicine service interface
	/// </summary>
	public interface ITelemedicineService
	{
        /// <summary>
        /// Gets the telemedicine appointment list.
        /// </summary>
        /// <returns>The telemedicine appointment list.</returns>
        /// <param name="param">Parameter.</param>
		Task<TelMedScheduleSearchModel> GetTelemedicineAppointmentList(string param);

        /// <summary>
        /// Posts the send patient mail OR SMS.
        /// </summary>
        /// <returns>The send patient mail OR SMS.</returns>
        /// <param name="postSendPatientMailORSMS">Post send patient mail or SMS.</param>
		Task<SendPatientMailSMSPostData> PostSendPatientMailORSMS(SendPatientMailSMSPostData postSendPatientMailORSMS);

        /// <summary>
        /// Gets the virtual visit statuses list.
        /// </summary>
        /// <returns>The virtual visit statuses list.</returns>
		Task<Statuses> GetVirtualVisitStatusesList();
	}
}
