/*
 * Supplies the lookups and the booking action for a quick appointment: case types, states,
 * practice locations, providers per location, time slots, appointment types, a search for an
 * existing patient, and the booking itself. Each method forwards a fixed or formatted URL to the
 * injected IRESTService. The booking serializes its model to JSON and posts it. Providers are
 * requested per MemberId and PracticeLocationId pair, so a location id must be known before
 * GetProvidersForPracticeLocations can be called.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Newtonsoft.Json;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Services.API
{
    public class QuickAppointmentService : IQuickAppointmentService
    {
        /// <summary>
        /// Every lookup and the booking call go through this single service reference.
        /// </summary>
        protected readonly IRESTService _restService;
        public QuickAppointmentService(IRESTService restService)
        {
            _restService = restService;
        }

        public async Task<CaseTypeList> GetQuickAppointmentCaseTypes()
        {
            return await _restService.GetData<CaseTypeList>(string.Format("https://qaapi.patientportal.example/api/Admin/GetCaseTypes"));
        }

        public async Task<States> GetQuickAppointmentCaseTypeStates()
        {
            // The states list comes from the Message route, while the other lookups here use the
            // Admin or Patient routes.
            return await _restService.GetData<States>(string.Format("https://qaapi.patientportal.example/api/Message/GetStates"));
        }

        public async Task<Locations> GetQuickAppointmentPracticeLocations(long MemberId)
        {
            return await _restService.GetData<Locations>(string.Format("https://qaapi.patientportal.example/api/Admin/GetPracticeLocations?MemberId={0}", MemberId));
        }

        public async Task<Providers> GetProvidersForPracticeLocations(long MemberId, long PracticeLocationId)
        {
            // Both ids are non-nullable longs; for example, 5 and 12 give
            // MemberId=5&PracticeLocationId=12.
            return await _restService.GetData<Providers>(string.Format("https://qaapi.patientportal.example/api/Admin/GetProvidersForPracticeLocations?MemberId={0}&PracticeLocationId={1}",
                MemberId,PracticeLocationId));
        }

        public async Task<AppointmentTimeSoltList> GetAppointmentTimeSlots()
        {
            return await _restService.GetData<AppointmentTimeSoltList>(string.Format("https://qaapi.patientportal.example/api/Admin/GetLimitedAppointmentTimeSlots"));
        }

        public async Task<PostQuickAppointment> PostQuickAppointment(PostQuickAppointment quickAppointment)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(quickAppointment);
            // The reply is read as a PostQuickAppointment, the same type that was sent, and both
            // PostData flags are false.
            return await _restService.PostData<PostQuickAppointment>("https://qaapi.patientportal.example/api/Admin/BookQuickAppointment", _jsonData, false, false);
        }

        /// <summary>
        /// The search model is passed as URI-escaped JSON in the query; the route spelling
        /// "Matcing" must match the server.
        /// </summary>
        public async Task<QuickAppointmentPatientList> GetSearchForExistingPatient(string PatientSearchModelJson)
        {
            
            // Unlike the other escaped values in these services, a null model is not replaced with
            // an empty string here, and Uri.EscapeDataString throws ArgumentNullException on null.
            return await _restService.GetData<QuickAppointmentPatientList>(string.Format(
                "https://qaapi.patientportal.example/api/Admin/GetQuickAppointmentMatcingPatients?SearchModelJson={0}", Uri.EscapeDataString(PatientSearchModelJson)));
        }

        public async Task<AppointmentTypeModel> GetQuickAppointmentAppointmentTypes()
        {
            // This is the only call in these services that passes a second argument, true, to
            // GetData; the argument is forwarded unchanged.
            return await _restService.GetData<AppointmentTypeModel>(string.Format(
                "https://qaapi.patientportal.example/api/Patient/GetAppointmentTypesForQuickAppoitnment"),true);
        }

    }
}
