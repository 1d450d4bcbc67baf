using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Clinical patient demographics service.
    /// </summary>
    public interface IClinicalPatientDemographicsService
    {
        /// <summary>
        /// Gets the clinical patient demo graphics.
        /// </summary>
        /// <returns>The clinical patient demo graphics.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        Task<ClinicalDemographics> GetClinicalPatientDemoGraphics(long? AppointmentId);

        /// <summary>
        /// Gets the clinical appointment count.
        /// </summary>
        /// <returns>The clinical appointment count.</returns>
        /// <param name="appointmentId">Appointment identifier.</param>
        Task<ClinicalAppointmentCountList> GetClinicalAppointmentCount(long? appointmentId);

        /// <summary>
        /// Gets the clinical allergy medication case memo.
        /// </summary>
        /// <returns>The clinical allergy medication case memo.</returns>
        /// <param name="appointmentId">Appointment identifier.</param>
        Task<ClinicalAllergyMedicationCaseMemo> GetClinicalAllergyMedicationCaseMemo(long? appointmentId);

        /// <summary>
        /// Gets the clinical assesments details.
        /// </summary>
        /// <returns>The clinical assesments details.</returns>
        /// <param name="appointmentId">Appointment identifier.</param>
        Task<ClinicalAssesmentsDetailList> GetClinicalAssesmentsDetails(long? appointmentId);

        /// <summary>
        /// Gets the clinical upcoming appointment details.
        /// </summary>
        /// <returns>The clinical upcoming appointment details.</returns>
        /// <param name="appointmentId">Appointment identifier.</param>
        Task<ClinicalAppointmentList> GetClinicalUpcomingAppointmentDetails(long? appointmentId,long? providerId,long? appointmentTypeId);

        /// <summary>
        /// Gets the clinical past appointment details.
        /// </summary>
        /// <returns>The clinical past appointment details.</returns>
        /// <param name="appointmentId">Appointment identifier.</param>
        Task<ClinicalAppointmentList> GetClinicalPastAppointmentDetails(long? appointmentId, long? providerId, long? appointmentTypeId);

        /// <summary>
        /// Gets the clinical appointment types for filter.
        /// </summary>
        /// <returns>The clinical appointment types for filter.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        Task<AppointmentTypeModel> GetClinicalAppointmentTypesForFilter(long? AppointmentId);

        /// <summary>
        /// Gets the clinical provider filter.
        /// </summary>
        /// <returns>The clinical provider filter.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        Task<Providers> GetClinicalProviderFilter(long? AppointmentId);

        /// <summary>
        /// Gets the clinical appointment report.
        /// </summary>
        /// <returns>The clinical appointment report.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        /// <param name="ReportTypeId">Report type identifier.</param>
        /// <param name="FileName">File name.</param>
        Task<Attachment> GetClinicalAppointmentReport(long? AppointmentId, int? ReportTypeId, string FileName);

        /// <summary>
        /// Gets the assesment details.
        /// </summary>
        /// <returns>The assesment details.</returns>
        /// <param name="EpisodeTreatmentEncrypted">Episode treatment encrypted.</param>
        Task<string> GetAssesmentDetails(string EpisodeTreatmentEncrypted);
    }
}
