using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Billing claim service.
    /// </summary>
    public interface IBillingClaimService
    {
        /// <summary>
        /// Gets the billing claims.
        /// </summary>
        /// <returns>The billing claims.</returns>
        /// <param name="SearchModelJson">Search model json.</param>
        Task<BillingClaimsResponse> GetBillingClaims(string SearchModelJson);

        /// <summary>
        /// Gets the billing claim details.
        /// </summary>
        /// <returns>The billing claim details.</returns>
        /// <param name="ClaimId">Claim identifier.</param>
        Task<BillingClaimsResponse> GetBillingClaimDetails(long ClaimId);

        /// <summary>
        /// Gets the transcription file.
        /// </summary>
        /// <returns>The transcription file.</returns>
        /// <param name="AppointmentId">Appointment identifier.</param>
        Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId);

        /// <summary>
        /// Approves the reject claim.
        /// </summary>
        /// <returns>The reject claim.</returns>
        /// <param name="ClaimInfo">Claim info.</param>
        Task<ClaimUpdateRequest> ApproveRejectClaim(ClaimUpdateRequest ClaimInfo);
    }
}
