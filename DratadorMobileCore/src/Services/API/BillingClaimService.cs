/*
 * Fetches and updates a patient's billing claims through the shared IRESTService. Each reply is
 * passed back unchecked, so a null result stands for a failed or unauthorized call. Reads use GET
 * with values in the query string, and ApproveRejectClaim posts the request object as JSON.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Services.API
{
    public class BillingClaimService : IBillingClaimService
    {
        protected readonly IRESTService _restService;

        public BillingClaimService(IRESTService restService)
        {
            _restService = restService;
        }

        public async Task<BillingClaimsResponse> GetBillingClaims(string SearchModelJson)
        {
            // The search model arrives as JSON text and is escaped with Uri.EscapeDataString, so
            // braces and quotes travel as one query value. A null search becomes an empty value.
            BillingClaimsResponse _myBillingClaimsResponse = await _restService.GetData<BillingClaimsResponse>(string.Format("https://qaapi.dratador.example/api/Patient/MyBillingClaims?SearchModelJson={0}", Uri.EscapeDataString(SearchModelJson ?? string.Empty)));
            return _myBillingClaimsResponse;
        }

        public async Task<BillingClaimsResponse> GetBillingClaimDetails(long ClaimId)
        {
            // The detail call reuses BillingClaimsResponse, the same type as the list call.
            BillingClaimsResponse _myBillingClaimsResponse = await _restService.GetData<BillingClaimsResponse>(string.Format("https://qaapi.dratador.example/api/Patient/MyBillingClaimDetails?ClaimId={0}", ClaimId));
            return _myBillingClaimsResponse;
        }

        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId)
        {
            TranscriptionFileInfo _transcriptionFileInfoResponse = await _restService.GetData<TranscriptionFileInfo>(string.Format("https://qaapi.dratador.example/api/Patient/GetTrascriptionDoc?AppointmentId={0}&TranscriptionId={1}&DictationTypeId={2}", AppointmentId));
            return _transcriptionFileInfoResponse;
        }

        public async Task<ClaimUpdateRequest> ApproveRejectClaim(ClaimUpdateRequest ClaimInfo)
        {
            // The server's ClaimUpdateRequest reply is returned as is, with no status check.
            ClaimUpdateRequest _approveRejectClaimResponse = await _restService.PostData<ClaimUpdateRequest>("https://qaapi.dratador.example/api/Patient/ApproveOrRejectClaims", JsonConvert.SerializeObject(ClaimInfo));
            return _approveRejectClaimResponse;
        }
    }
}
