/*
 * Wraps the appointment-related portal API calls: lookups of providers, body parts, specialities,
 * time slots and locations, and posts that save, reschedule, cancel or update appointment
 * requests. Every method builds one URL and makes a single call through the injected IRESTService,
 * then returns the deserialized result. Reads use GetData with both flags false. Unlike the
 * profile service's posts, every post here also passes false for both flags, with the model
 * serialized to JSON by JsonConvert. The class holds no state besides the shared REST service.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using ModernHttpClient;
using Newtonsoft.Json;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Services.API
{
    public class PatientAppointmentService : IPatientAppointmentService
    {
        /// <summary>
        /// Assigned once in the constructor. Every request in this class goes through this
        /// instance.
        /// </summary>
        protected readonly IRESTService _restService;
        public PatientAppointmentService(IRESTService restService)
        {
            this._restService = restService;
        }

        public async Task<MembersList> GetPatientRecentProviderList(long? EpisodeId)
        {

            // EpisodeId is nullable. When it is null, string.Format writes nothing, and the
            // request becomes "?EpisodeId=".
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientRecentProviders?EpisodeId={0}", EpisodeId);
            MembersList memberList = await this._restService.GetData<MembersList>(Url, false, false);
            return memberList;
        }

        public async Task<ChiefComplaintBodyPartList> GetBodyRange()
        {
            // string.Format with no arguments just returns the literal URL. The same holds for the
            // other argument-free lookups below.
            string Url = string.Format("https://qaapi.patientportal.example/api/Admin/GetBodyParts");
            ChiefComplaintBodyPartList obj = await this._restService.GetData<ChiefComplaintBodyPartList>(Url, false, false);
            return obj;
        }

        public async Task<Specialities> GetSpecialities()
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Admin/GetSpecialities");
            Specialities specialitiesResponse = await this._restService.GetData<Specialities>(Url, false, false);
            return specialitiesResponse;
        }

        /// <summary>
        /// SearchModelJson is serialized JSON, escaped before it is placed into the query string,
        /// so its quotes, braces and any '&amp;' stay part of the value; a large model can exceed
        /// URL length limits.
        /// </summary>
        public async Task<MembersList> GetProvidersForRequestAppointment(string SearchModelJson)
        {
            // A null SearchModelJson is replaced by an empty string before escaping, so the
            // request carries "SearchModelJson=" rather than failing to format.
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetProvidersForRequestAppointment?SearchModelJson={0}", Uri.EscapeDataString(SearchModelJson ?? string.Empty));
            MembersList memberList = await this._restService.GetData<MembersList>(Url, false, false);
            return memberList;
        }

        public async Task<AppointmentTimeSoltList> GetAppointmentTimeSlots()
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Admin/GetAppointmentTimeSlots");
            AppointmentTimeSoltList appointmentTimeSoltList = await this._restService.GetData<AppointmentTimeSoltList>(Url, false, false);
            return appointmentTimeSoltList;
        }

        /// <summary>
        /// Returns the same EpisodeAppointmentRequestList type as the past and future queries
        /// below. Only the endpoint and its filter differ.
        /// </summary>
        public async Task<EpisodeAppointmentRequestList> GetPatientAppointment(long? PatientId)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientAppointment?PatientId={0}", PatientId);
            EpisodeAppointmentRequestList episodeAppointmentRequestList = await this._restService.GetData<EpisodeAppointmentRequestList>(Url, false, false);
            return episodeAppointmentRequestList;
        }

        /// <summary>
        /// A null MemberId is sent as "MemberId=". SearchLocationString is escaped before it is inserted.
        /// </summary>
        public async Task<Locations> GetMemberLocationsForRequestAppointment(int? MemberId, string SearchLocationString)
        {
            // A null SearchLocationString is escaped as an empty string, so a null MemberId and
            // null search give "MemberId=&SearchLocationString=".
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetMemberLocationsForRequestAppointment?MemberId={0}&SearchLocationString={1}", MemberId, Uri.EscapeDataString(SearchLocationString ?? string.Empty));
            Locations locations = await this._restService.GetData<Locations>(Url, false, false);
            return locations;
        }

        /// <summary>
        /// Same rule as GetProvidersForRequestAppointment: the JSON is escaped here, not by the
        /// caller.
        /// </summary>
        public async Task<EpisodeAppointmentRequestList> GetPatientAppointmentPast(string SearchModelJson)
        {
            // A null SearchModelJson becomes an empty value here too.
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientAppointmentPast?SearchModelJson={0}", Uri.EscapeDataString(SearchModelJson ?? string.Empty));
            EpisodeAppointmentRequestList episodeAppointmentRequestList = await this._restService.GetData<EpisodeAppointmentRequestList>(Url, false, false);
            return episodeAppointmentRequestList;
        }
        /// <summary>
        /// Future appointments are filtered by EpisodeId, while past ones take a serialized search
        /// model.
        /// </summary>
        public async Task<EpisodeAppointmentRequestList> GetPatientAppointmentFuture(long? EpisodeId)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetPatientAppointmentFuture?EpisodeId={0}", EpisodeId);
            EpisodeAppointmentRequestList episodeAppointmentRequestList = await this._restService.GetData<EpisodeAppointmentRequestList>(Url, false, false);
            return episodeAppointmentRequestList;
        }

        public async Task<GeneralAppointmentViewModel> GetGeneralAppointmentRequestsForPatient(long? PatientId)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/GetGeneralAppointmentRequestsForPatient?PatientId={0}", PatientId);
            GeneralAppointmentViewModel generalAppointmentViewModel = await this._restService.GetData<GeneralAppointmentViewModel>(Url, false, false);
            return generalAppointmentViewModel;
        }

        public async Task<GeneralAppointmentRequest> SaveAppointmentRequest(GeneralAppointmentRequest appointmentPendingRequest)
        {
            string Url = "https://qaapi.patientportal.example/api/Admin/SaveAppointmentRequestLatest";
            // The request object is serialized whole into the body. The returned
            // GeneralAppointmentRequest is the server's version, not the one passed in.
            GeneralAppointmentRequest generalAppointmentRequest = await this._restService.PostData<GeneralAppointmentRequest>(Url, JsonConvert.SerializeObject(appointmentPendingRequest), false, false);
            return generalAppointmentRequest;
        }

        /// <summary>
        /// Rescheduling and cancellation both post a PostRescheduleAppointment. The two methods
        /// differ only in endpoint, so the same model can be built for either.
        /// </summary>
        public async Task<PostRescheduleAppointment> UpdateReschedulePatientAppointment(PostRescheduleAppointment postRescheduleAppointment)
        {
            string Url = "https://qaapi.patientportal.example/api/Patient/UpdateReschedulePatientAppointment";
            PostRescheduleAppointment generalAppointmentUpdate = await this._restService.PostData<PostRescheduleAppointment>(Url, JsonConvert.SerializeObject(postRescheduleAppointment), false, false);
            return generalAppointmentUpdate;
        }
        public async Task<PostRescheduleAppointment> UpdateFutureAppointmentCancellationStatus(PostRescheduleAppointment postRescheduleAppointment)
        {
            string Url = "https://qaapi.patientportal.example/api/Patient/UpdateFutureAppointmentCancellationStatus";
            PostRescheduleAppointment generalAppointmentUpdate = await this._restService.PostData<PostRescheduleAppointment>(Url, JsonConvert.SerializeObject(postRescheduleAppointment), false, false);
            return generalAppointmentUpdate;
        }

        /// <summary>
        /// The general-appointment update and the reschedule of a patient-requested appointment
        /// share the GeneralAppointmentUpdate model. They differ only in the endpoint they post to.
        /// </summary>
        public async Task<GeneralAppointmentUpdate> UpdateGeneralAppointment(GeneralAppointmentUpdate generalAppointmentUpdate)
        {
            string Url = "https://qaapi.patientportal.example/api/Patient/UpdateGeneralAppointment";
            GeneralAppointmentUpdate generalAppointment = await this._restService.PostData<GeneralAppointmentUpdate>(Url, JsonConvert.SerializeObject(generalAppointmentUpdate), false, false);
            return generalAppointment;
        }

        public async Task<GeneralAppointmentUpdate> ReschedulePatientRequestedAppointment(GeneralAppointmentUpdate generalAppointmentUpdateRequest)
        {
            string Url = "https://qaapi.patientportal.example/api/Patient/ReschedulePatientRequestedAppointment";
            GeneralAppointmentUpdate generalAppointment = await this._restService.PostData<GeneralAppointmentUpdate>(Url, JsonConvert.SerializeObject(generalAppointmentUpdateRequest), false, false);
            return generalAppointment;
        }
        public async Task<ProviderAvailableScheduleList> GetProviderAppointmentTimeSlots(int? LocationId, int? MemberId, string AppointmentDate)
        {
            // MemberId is sent as ProviderId and AppointmentDate as SearchDate. LocationId 2,
            // MemberId null and "x" give "LocationId=2&ProviderId=&SearchDate=x".
            string Url = string.Format("https://qaapi.patientportal.example/api/PatientPortal/SearchProviderAvailableSchedule?LocationId={0}&ProviderId={1}&SearchDate={2}", LocationId, MemberId, AppointmentDate);
            ProviderAvailableScheduleList episodeAppointmentRequestList = await this._restService.GetData<ProviderAvailableScheduleList>(Url, false, false);
            return episodeAppointmentRequestList;
        }

        /// <summary>
        /// string.Format uses the invariant culture for double?, so 12.5 is written as "12.5" in
        /// the URL whatever the device culture, and the search text is escaped. A null coordinate
        /// is sent as an empty value.
        /// </summary>
        public async Task<Locations> GetPatientNearestLocations(double? Latitude, double? Longitude, string LocationSearchString)
        {
            // For example, Latitude 12.5, Longitude null and search "A&B" give
            // "Latitude=12.5&Longitude=&LocationSearchString=A%26B".
            string Url = string.Format(CultureInfo.InvariantCulture, "https://qaapi.patientportal.example/api/PatientPortal/GetPatientNearestLocations?Latitude={0}&Longitude={1}&LocationSearchString={2}", Latitude, Longitude, Uri.EscapeDataString(LocationSearchString ?? string.Empty));
            Locations locations = await this._restService.GetData<Locations>(Url, false, false);
            return locations;
        }
    }
}
