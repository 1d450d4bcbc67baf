/*
 * Claim status codes held as integers, with four trailing names that add no new values.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Billing Claims enumeration
    /// </summary>
    public enum BillingClaimStatus
    {
        Pending = 2,
        InProgress = 17,
        Denied = 31,
        Waiting_for_Report=86,
        Waiting_for_Provider_Approval = 122,
        Provider_Rejected = 124,
        Waiting_for_QA = 133,
        QA_InProgress = 134,
        QA_Rejected = 135,
        Waiting_for_Supervisor_Review = 136,
        Review_InProgress = 137,
        Supervisor_Rejected = 138,
        Billed = 140,
        Paid = 141,

        Partially_Paid = 142,
        /// <summary>
        /// These aliases equal earlier members, so InProcess is InProgress (17) and
        /// PendingApprovalBillingAdmin is Review_InProgress (137).
        /// </summary>
        InProcess = InProgress,
        PendingApprovalPAProvider = Waiting_for_Provider_Approval,
        PendingApprovalSupervisor = Waiting_for_Supervisor_Review,
        PendingApprovalBillingAdmin = Review_InProgress
    }
}
