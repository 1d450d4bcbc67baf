/*
 * Reads provider-side patient data: paged patient lists, case and care team details, document
 * categories, upcoming and past appointments, assessment body parts and sides, assessments, and
 * document files. Each method formats a GET URL under the Patient route and passes it to the
 * injected IRESTService, which returns the typed result. Nothing here posts data, and the service
 * reference is the only state kept. Null nullable ids render as empty query values, while free
 * text, JSON and file names are escaped with Uri.EscapeDataString, which turns a null into an
 * empty value.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    public class ProviderPatientListService : IProviderPatientListService
    {
        /// <summary>
        /// This is the only dependency; every query in the class is issued through it.
        /// </summary>
        protected readonly IRESTService _restService;
        public ProviderPatientListService(IRESTService restService)
        {
            // The service is stored as given and used by every later call.
            _restService = restService;
        }

        /// <summary>
        /// PageIndex is passed as a string and inserted as given, and the search text is
        /// escaped, so characters like "&amp;" or "#" in it stay part of the search string.
        /// </summary>
        public async Task<ProviderPatientList> GetPatientList(long? MemberId, string SearchLocationString, string PageIndex)
        {
            // A null MemberId sends "MemberId=" with no value; for example, null, "a b" and "1"
            // give MemberId=&SearchString=a%20b&Page=1.
            return await _restService.GetData<ProviderPatientList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientList?MemberId={0}&SearchString={1}&Page={2}",
                       MemberId,Uri.EscapeDataString(SearchLocationString ?? string.Empty),PageIndex));
        }
        public async Task<ProviderPatientCaseDetails> GetCaseDetails(long? episodeID, long? MemberId)
        {
            // Both ids are nullable, so a null episodeID with MemberId 3 gives
            // EpisodeId=&MemberId=3. The path segment GetCaseDetials is sent exactly as spelled.
            return await _restService.GetData<ProviderPatientCaseDetails>(string.Format("https://qaapi.patientportal.example/api/Patient/GetCaseDetials?EpisodeId={0}&MemberId={1}",
                       episodeID, MemberId));
        }
        public async Task<CareTeamMemberList> GetCareTeamDetails(long? episodeID)
        {
            return await _restService.GetData<CareTeamMemberList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetCareTeamMemberList?EpisodeId={0}",
                       episodeID));
        }
        public async Task<DocumentCategoryList> GetDocumentCategorys(long? episodeID)
        {
            return await _restService.GetData<DocumentCategoryList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetDocumentCategoryList?EpisodeId={0}",
                       episodeID));
        }
        public async Task<ProviderPatientAppointmentList> GetProviderPatientUpcomingAppointments(long? EpisodeID, long? MemberId, string PageIndex)
        {
            // The upcoming and past lists take the same parameters and return the same type, and
            // differ only in route. Because PageIndex is inserted raw, "2" yields Page=2, while a
            // value containing & would start a new query parameter.
            return await _restService.GetData<ProviderPatientAppointmentList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetProviderPatientUpcomingAppointments?EpisodeId={0}&MemberId={1}&Page={2}",
                       EpisodeID, MemberId, PageIndex));
        }
        public async Task<ProviderPatientAppointmentList> GetProviderPatientPastAppointments(long? EpisodeID, long? MemberId, string PageIndex)
        {
            return await _restService.GetData<ProviderPatientAppointmentList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetProviderPatientPastAppointments?EpisodeId={0}&MemberId={1}&Page={2}",
                       EpisodeID, MemberId, PageIndex));
        }
        public async Task<ProviderPatientAssesmentBodyPartList> GetProviderPatientBodyParts(long? EpisodeID, long? MemberId)
        {
            // Both ids are nullable; null episode and member ids send EpisodeId=&MemberId= with
            // empty values.
            return await _restService.GetData<ProviderPatientAssesmentBodyPartList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetProviderPatientAssesmentsBodyParts?EpisodeId={0}&MemberId={1}",
                       EpisodeID,MemberId));
        }
        public async Task<ProviderPatientAssesmentBodyPartSideList> GetProviderPatientBodyPartSides(long? EpisodeID, long? MemberId, long? BodyPartId)
        {
            // This call takes the same episode and member ids as GetProviderPatientBodyParts, plus
            // a BodyPartId. Each null id renders as an empty value.
            return await _restService.GetData<ProviderPatientAssesmentBodyPartSideList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetProviderPatientAssesmentsBodyPartSides?EpisodeId={0}&MemberId={1}&BodyPartId={2}",
                       EpisodeID, MemberId,BodyPartId));
        }
        /// <summary>
        /// The search model travels as URL-encoded JSON in the query string, so braces, quotes
        /// and spaces reach the server as typed after decoding, and a large model makes a long URL.
        /// </summary>
        public async Task<ProviderPatientAssesmentList> GetProviderPatientAssesments(String SearchModelJson)
        {
            // As a worked example, the JSON {"a":1} is sent as SearchModelJson=%7B%22a%22%3A1%7D,
            // and a null model is sent as an empty value.
            return await _restService.GetData<ProviderPatientAssesmentList>(string.Format("https://qaapi.patientportal.example/api/Patient/GetProviderPatientAssesments?SearchModelJson={0}",
                       Uri.EscapeDataString(SearchModelJson ?? string.Empty)));
        }
        /// <summary>
        /// The physical file name is escaped before it is placed in the query.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientDocumentFile(String physicalFileName)
        {
            return await _restService.GetData<EpisodeDocument>(string.Format("https://qaapi.patientportal.example/api/Patient/GetDiagnosticTestDocumentsForPatientPortal?PhysicalFileName={0}",
                       Uri.EscapeDataString(physicalFileName ?? string.Empty)));
        }
    }
}
