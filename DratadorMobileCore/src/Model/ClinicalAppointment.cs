/*
 * Describes one clinical appointment: ids for appointment, provider, episode, type, patient,
 * location and case type, display names and address, transcription, billing, verification,
 * authorisation and rebilling status ids with matching status texts, a report flag and an
 * encrypted treatment id string.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ClinicalAppointment
    {
        public int? Id { get; set; }
        public int? StatusId { get; set; }
        /// <summary>
        /// Nullable date, while the start and end times below are non-nullable and read as
        /// DateTime.MinValue when never set.
        /// </summary>
        public DateTime? ApoointmentDate { get; set; }
        public long? ProviderId { get; set; }
        public DateTime AppointmentStartTime { get; set; }
        public DateTime AppointmentEndTime { get; set; }
        /// <summary>
        /// Non-nullable, so an unset episode id reads as 0.
        /// </summary>
        public long EpisodeId { get; set; }
        public int? AppointmentTypeId { get; set; }
        public long? PatientId { get; set; }
        public string AppointmentTypeName { get; set; }
        public string PracticeName { get; set; }
        public int? LocationId { get; set; }
        public string LocationName { get; set; }
        public string LocationAddress { get; set; }
        public string DisplayName { get; set; }
        public string Status { get; set; }
        public int? CaseTypeId { get; set; }
        public string TranscriptionAttachmentFileName { get; set; }
        public long? EpisodeTreatmentId { get; set; }
        public int? TranscriptionStatusId { get; set; }
        /// <summary>
        /// These two status ids are plain ints defaulting to 0, unlike the nullable status ids
        /// around them.
        /// </summary>
        public int BillingStatusId { get; set; }
        public int EpisodeClaimStatusId { get; set; }
        public bool? Isexternallydictated { get; set; }
        public int? VerificationStatusId { get; set; }
        public int? SurgeonAuthorizationStatusId { get; set; }
        public int? ReBilledStatusId { get; set; }
        public string PosPname { get; set; }
        public string PosLname { get; set; }
        public string DictationStatus { get; set; }
        public string VerificationStatus { get; set; }
        public string AuthorisationStatus { get; set; }
        public string BillingStatus { get; set; }
        public bool IsReportAvailable { get; set; }
        public int? ReportTypeId { get; set; }
        public string EpisodeTreatmentEncryptedId { get; set; }
    }
}
