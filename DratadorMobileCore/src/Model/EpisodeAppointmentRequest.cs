/*
 * Describes one appointment request: ids, status, creator and modifier names with dates,
 * appointment date and times, episode, patient, transcription and dictation type ids, practice,
 * location, type and provider details, and video session fields.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeAppointmentRequest
    {
        public long? Id { get; set; }
        public int? StatusId { get; set; }
        public string CreatedByName { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string ModifiedByName { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public DateTime? ApoointmentDate { get; set; }
        /// <summary>
        /// Start and end times are non-nullable and read as DateTime.MinValue when unset, unlike
        /// the nullable date above.
        /// </summary>
        public DateTime AppointmentStartTime { get; set; }
        public DateTime AppointmentEndTime { get; set; }
        public long? EpisodeId { get; set; }
        public long? PatientId { get; set; }
        public int? EpisodeAudioTranscriptionId { get; set; }
        public int? DictationTypeId { get; set; }
        public string PracticeName { get; set; }
        public string LocationName { get; set; }
        public string AppointmentTypeName { get; set; }
        public string StatusesName { get; set; }
        public string LocationAddress { get; set; }
        public int? LocationId { get; set; }
        public long? ProviderId { get; set; }
        public string ProviderName { get; set; }
        public int? AppointmentTypeId { get; set; }
        public string VideoSessionId { get; set; }
        /// <summary>
        /// Stored beside VideoSessionId; nothing here links the two.
        /// </summary>
        public bool IsVideoCallEnabled { get; set; }
    }
}
