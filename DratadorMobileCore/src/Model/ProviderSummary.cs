/*
 * Provider counts for today's appointments, pending dictations and approvals, claims and
 * assessments, extending Header. The counts are non-nullable ints, so absent values read as 0.
 */
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderSummary : Header
    {
        public int TodaysAppointmentCount { get; set; }

        public int PendingDictationCount { get; set; }

        public int PendingDictationApprovalCount { get; set; }

        public int ClaimsWaitingForApprovalCount { get; set; }

        public int ClaimsPendingCount { get; set; }

        public int AssessmentsPendingCount { get; set; }

    }
}
