/*
 * Loads the clinical views for one appointment: demographics, counts, allergies and medications,
 * assessments, upcoming and past appointments, filter lists and report attachments. Each method
 * formats a GET URL and returns whatever IRESTService deserializes, with null standing for a
 * failed call. The id parameters are nullable, and string.Format writes a null id as an empty
 * query value, so the server decides what a missing id means. No method keeps state, so they can
 * be called in any order.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Services.API
{
    public class ClinicalPatientDemographicsService : IClinicalPatientDemographicsService
    {
        protected readonly IRESTService _restService;
        public ClinicalPatientDemographicsService(IRESTService restService)
        {
            _restService = restService;
        }
        public async Task<ClinicalDemographics> GetClinicalPatientDemoGraphics(long? AppointmentId)
        {
            ClinicalDemographics _response = await _restService.GetData<ClinicalDemographics>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalPatientDemographics?AppointmentId={0}", AppointmentId));
            return _response;
        }

        public async Task<ClinicalAppointmentCountList> GetClinicalAppointmentCount(long? appointmentId)
        {
            ClinicalAppointmentCountList _response = await _restService.GetData<ClinicalAppointmentCountList>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalAppointmentCount?AppointmentId={0}", appointmentId));
            return _response;
        }

        public async Task<ClinicalAllergyMedicationCaseMemo> GetClinicalAllergyMedicationCaseMemo(long? appointmentId)
        {
            ClinicalAllergyMedicationCaseMemo _response = await _restService.GetData<ClinicalAllergyMedicationCaseMemo>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalAllergyMedicationCaseMemo?AppointmentId={0}", appointmentId));
            return _response;
        }

        public async Task<ClinicalAssesmentsDetailList> GetClinicalAssesmentsDetails(long? appointmentId)
        {
            ClinicalAssesmentsDetailList _response = await _restService.GetData<ClinicalAssesmentsDetailList>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalAssesmentsDetails?AppointmentId={0}", appointmentId));
            return _response;
        }

        /// <summary>
        /// Example: appointmentId 12, providerId null and appointmentTypeId 3 give
        /// AppointmentId=12&amp;ProviderId=&amp;AppointmentTypeId=3, so an unset filter is sent as
        /// an empty value.
        /// </summary>
        public async Task<ClinicalAppointmentList> GetClinicalUpcomingAppointmentDetails(long? appointmentId, long? providerId, long? appointmentTypeId)
        {
            ClinicalAppointmentList _response = await _restService.GetData<ClinicalAppointmentList>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalUpcomingAppointment?AppointmentId={0}&ProviderId={1}&AppointmentTypeId={2}", appointmentId, providerId, appointmentTypeId));
            return _response;
        }

        /// <summary>
        /// Uses the same query shape as the upcoming call, sent to the past-appointments endpoint.
        /// </summary>
        public async Task<ClinicalAppointmentList> GetClinicalPastAppointmentDetails(long? appointmentId, long? providerId, long? appointmentTypeId)
        {
            ClinicalAppointmentList _response = await _restService.GetData<ClinicalAppointmentList>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalPastAppointment?AppointmentId={0}&ProviderId={1}&AppointmentTypeId={2}", appointmentId, providerId, appointmentTypeId));
            return _response;
        }

        public async Task<AppointmentTypeModel> GetClinicalAppointmentTypesForFilter(long? AppointmentId)
        {
            AppointmentTypeModel _response = await _restService.GetData<AppointmentTypeModel>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalAppointmentTypesForFilter?AppointmentId={0}", AppointmentId));
            return _response;
        }

        public async Task<Providers> GetClinicalProviderFilter(long? AppointmentId)
        {
            Providers _response = await _restService.GetData<Providers>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalProvidersForFilter?AppointmentId={0}", AppointmentId));
            return _response;
        }

        /// <summary>
        /// FileName is escaped with Uri.EscapeDataString, and a null name becomes empty. The two
        /// ids are written as plain numbers, or as empty values when null.
        /// </summary>
        public async Task<Attachment> GetClinicalAppointmentReport(long? AppointmentId, int? ReportTypeId, string FileName)
        {
            Attachment _response = await _restService.GetData<Attachment>(string.Format("https://qaapi.dratador.example/api/Patient/GetClinicalAppointmentReport?AppointmentId={0}&ReportTypeId={1}&FileName={2}", AppointmentId, ReportTypeId, Uri.EscapeDataString(FileName ?? string.Empty)));
            return _response;
        }

        /// <summary>
        /// Requests a page on a different host from the other calls. Because T is string,
        /// RESTService returns the raw body instead of parsing JSON. The encrypted value is
        /// inserted without escaping, so it must already be valid inside a query string.
        /// </summary>
        public async Task<string> GetAssesmentDetails(string EpisodeTreatmentEncrypted)
        {
            string _response = await _restService.GetData<string>(string.Format("https://qa.dratador.example/Patient/TreatmentSummary?enc={0}", EpisodeTreatmentEncrypted));
            return _response;

        }
    }
}
