/*
 * Integer states 1 through 8, plus two alias names that reuse them.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{

    /// <summary>
    /// Dictation, external dictation and upload status.
    /// </summary>
    public enum DictationStatus
    {
        Not_Applicable = 1,
        Pending = 2,
        In_Progress = 3,
        Dictation_Completed = 4,
        Externally_Dictated = 5,
        Waiting_for_Report = 6,
        Report_Available = 7,
        Pending_Approval = 8,
        /// <summary>
        /// These aliases equal Dictation_Completed (4) and Pending_Approval (8), so they add no new
        /// states.
        /// </summary>
        Completed = Dictation_Completed,
        Submitted = Pending_Approval
    }
}
