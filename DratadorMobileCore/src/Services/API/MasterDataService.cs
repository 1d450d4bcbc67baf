/*
 * Fetches the reference lists used by filters and forms: locations, providers, practices, claim
 * statuses, appointment types, CPT codes for a type, external document types and image extensions.
 * Every GET here passes true as the second argument to GetData. The templates come from the Admin,
 * Main, Dictation and ExternalAttachment groups of MobileServices, so this service depends on all
 * four.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;

using Newtonsoft.Json;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Services.API
{
    public class MasterDataService : IMasterDataService
    {
        protected readonly IRESTService _restService;
        public MasterDataService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }
        public async Task<Locations> GetLocations(long MemberId)
        {
            return await _restService.GetData<Locations>(string.Format(MobileServices.AdminServices.GetLocations, MemberId), true);

        }
        public async Task<Providers> GetProvidersForFilter(long MemberId)
        {
            return await _restService.GetData<Providers>(string.Format(MobileServices.AdminServices.GetProvidersForFilter, MemberId), true);

        }
        public async Task<Providers> GetPatientProvidersForFilter(long MemberId)
        {
            return await _restService.GetData<Providers>(string.Format(MobileServices.AdminServices.GetPatientProvidersForFilter, MemberId), true);

        }
        public async Task<Status> GetBillingCLaimStatuses()
        {
            // string.Format with no arguments only collapses doubled braces. This template must
            // hold no numbered placeholders, or the call throws a FormatException.
            return await _restService.GetData<Status>(string.Format(MobileServices.AdminServices.GetBillingCLaimStatuses), true);

        }
        /// <summary>
        /// An overload of GetLocations that narrows the result by PracticeId using a separate
        /// template.
        /// </summary>
        public async Task<Locations> GetLocations(long MemberId, int PracticeId)
        {
            return await _restService.GetData<Locations>(string.Format(MobileServices.AdminServices.GetLocationsForPractice, MemberId, PracticeId), true);

        }
        public async Task<Practices> GetMemberPractices(long MemberId)
        {
            return await _restService.GetData<Practices>(string.Format(MobileServices.AdminServices.GetMemberPractices, MemberId), true);

        }

        public async Task<AppointmentTypeModel> GetAppointmentTypes()
        {
            return await _restService.GetData<AppointmentTypeModel>(string.Format(MobileServices.MainServices.GetAppointmentTypes), true);
        }

        public async Task<SurgeryList> GetCptCodesForAppointmentType(int AppointmentTypeId)
        {
            // Reads from a DictationServices template, so CPT codes depend on that group's
            // endpoint definitions.
            return await _restService.GetData<SurgeryList>(string.Format(MobileServices.DictationServices.GetCptCodesForAppointmentType, AppointmentTypeId), true);
        }

        public async Task<Providers> GetPracticeLocationAssociatedProvider(long MemberId, long PracticeLocationId)
        {
            return await _restService.GetData<Providers>(string.Format(MobileServices.MainServices.GetPracticeLocationAssociatedProvider, MemberId,PracticeLocationId), true);
        }
        public async Task<ExternalDocumentTypeList> GetExternalDocumentTypes()
        {
            return await _restService.GetData<ExternalDocumentTypeList>(string.Format(MobileServices.ExternalAttachmentServices.GetExternalDocumentTypes), true);

        }

        /// <summary>
        /// Returns the extensions as a plain string array. Like the other reads here that take no
        /// arguments, it uses its template with no placeholders filled.
        /// </summary>
        public async Task<string[]> GetImageExtensions()
        {
            return await _restService.GetData<string[]>(string.Format(MobileServices.ExternalAttachmentServices.GetImageExtensions),true);

        }
    }
}
