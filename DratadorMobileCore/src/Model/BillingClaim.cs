/*
 * Describes one billing claim: nullable ids for claim, status, member, episode, appointment,
 * provider and dictation, patient and visit details as text, and four display lines.
 */
namespace Dratador.Mobile.Core.Model
{
    public class BillingClaim : APIResponse
    {
        public long? ClaimId { get; set; }
        public long? StatusId { get; set; }
        public long? MemberId { get; set; }
        public long? EpisodeId { get; set; }
        public long? AppointmentId { get; set; }
        public long? ProviderId { get; set; }
        public string PatientName { get; set; }
        /// <summary>
        /// Date of birth is held as a string, not a DateTime, so its format is whatever the
        /// assigning code supplies.
        /// </summary>
        public string PatientDob { get; set; }
        public string PatientGender { get; set; }
        public string CaseType { get; set; }
        public string AppointmentType { get; set; }
        public string DOS { get; set; }
        public string ProviderName { get; set; }
        /// <summary>
        /// ClaimStatus text sits beside both StatusId and ClaimStatusId; nothing here keeps them in
        /// step.
        /// </summary>
        public string ClaimStatus { get; set; }
        public int? ClaimStatusId { get; set; }
        public string DxCodes { get; set; }
        public string DisplayLine1 { get; set; }
        public string DisplayLine2 { get; set; }
        public string DisplayLine3 { get; set; }
        public string DisplayLine4 { get; set; }
        public int? DictationId { get; set; }
        public int? DictationTypeId { get; set; }
    }
}
