/*
 * Declares async lookups of reference data: claim statuses, locations, providers, practices,
 * appointment types and their CPT codes, external document types and image extensions.
 */
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Master data service.
    /// </summary>
    public interface IMasterDataService
    {
        Task<Status> GetBillingCLaimStatuses();
        Task<Locations> GetLocations(long MemberId);
        /// <summary>
        /// This overload adds a practice id to the member id.
        /// </summary>
        Task<Locations> GetLocations(long MemberId,int PracticeId);
        Task<Providers> GetProvidersForFilter(long MemberId);
        Task<Providers> GetPatientProvidersForFilter(long MemberId);
        Task<Practices> GetMemberPractices(long MemberId);
        Task<AppointmentTypeModel> GetAppointmentTypes();
        /// <summary>
        /// Returns the SurgeryList type from the Superbill model namespace.
        /// </summary>
        Task<Model.Superbill.SurgeryList> GetCptCodesForAppointmentType(int AppointmentTypeId);
        Task<Providers> GetPracticeLocationAssociatedProvider(long MemberId,long PracticeLocationId);
        Task<ExternalDocumentTypeList> GetExternalDocumentTypes();
        Task<string[]> GetImageExtensions();
    }
}
