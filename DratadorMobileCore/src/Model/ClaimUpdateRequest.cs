/*
 * Carries a claim status change: claim, status and member ids, rejection comments and an approval
 * flag.
 */
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Model
{
    public class ClaimUpdateRequest : APIResponse
    {
        public long? ClaimId { get; set; }
        public long? StatusId { get; set; }
        public long? MemberId { get; set; }
        public string RejectionComments { get; set; }
        public bool IsApproved { get; set; }
    }
}
