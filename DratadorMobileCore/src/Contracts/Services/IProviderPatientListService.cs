using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Provider patient list service interface
    /// </summary>
    public interface IProviderPatientListService
    {
        /// <summary>
        /// Gets the patient list.
        /// </summary>
        /// <returns>The patient list.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="SearchLocationString">Search location string.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<ProviderPatientList> GetPatientList(long? MemberId, string SearchLocationString, string PageIndex);
        /// <summary>
        /// Gets the case details.
        /// </summary>
        /// <returns>The case details.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        /// <param name="MemberId">Member identifier.</param>
        Task<ProviderPatientCaseDetails> GetCaseDetails(long? EpisodeID, long? MemberId);
        /// <summary>
        /// Gets the care team details.
        /// </summary>
        /// <returns>The care team details.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        Task<CareTeamMemberList> GetCareTeamDetails(long? EpisodeID);
        /// <summary>
        /// Gets the document categorys.
        /// </summary>
        /// <returns>The document categorys.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        Task<DocumentCategoryList> GetDocumentCategorys(long? EpisodeID);
        /// <summary>
        /// Gets the provider patient upcoming appointments.
        /// </summary>
        /// <returns>The provider patient upcoming appointments.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<ProviderPatientAppointmentList> GetProviderPatientUpcomingAppointments(long? EpisodeID, long? MemberId, string PageIndex);
        /// <summary>
        /// Gets the provider patient past appointments.
        /// </summary>
        /// <returns>The provider patient past appointments.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<ProviderPatientAppointmentList> GetProviderPatientPastAppointments(long? EpisodeID, long? MemberId, string PageIndex);
        /// <summary>
        /// Gets the provider patient body parts.
        /// </summary>
        /// <returns>The provider patient body parts.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        /// <param name="MemberId">Member identifier.</param>
        Task<ProviderPatientAssesmentBodyPartList> GetProviderPatientBodyParts(long? EpisodeID, long? MemberId);
        /// <summary>
        /// Gets the provider patient body part sides.
        /// </summary>
        /// <returns>The provider patient body part sides.</returns>
        /// <param name="EpisodeID">Episode I.</param>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="BodyPartId">Body part identifier.</param>
        Task<ProviderPatientAssesmentBodyPartSideList> GetProviderPatientBodyPartSides(long? EpisodeID, long? MemberId, long? BodyPartId);
        /// <summary>
        /// Gets the provider patient assesments.
        /// </summary>
        /// <returns>The provider patient assesments.</returns>
        /// <param name="SearchModelJson">Search model json.</param>
        Task<ProviderPatientAssesmentList> GetProviderPatientAssesments(string SearchModelJson);
        /// <summary>
        /// Gets the patient document file.
        /// </summary>
        /// <returns>The patient document file.</returns>
        Task<EpisodeDocument> GetPatientDocumentFile(string physicalFileName);
    }
}
