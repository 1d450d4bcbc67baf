/*
 * Details of one appointment with video-call data: provider, patient name, gender, age, phone,
 * email and birth date, episode and request ids, start and end times, dictation state, visit
 * status, case type and account number, plus a Header. The dates here are nullable DateTime
 * values, unlike the string dates on Schedule.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class TelMedScheduleDetails
    {
        public long ProviderId { get; set; }
        public string ProviderName { get; set; }
        public long? EpisodeId { get; set; }
        public DateTime? AppointmentStartDate { get; set; }
        public string PatientName { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// A plain int kept apart from DOB. Nothing here computes it from DOB, and it reads 0 when
        /// unset.
        /// </summary>
        public int Age { get; set; }
        public string AppointmentType { get; set; }
        public long? EpisodeAppointmentRequestId { get; set; }
        public int? DictationId { get; set; }
        public string VideoSessionId { get; set; }
        public bool IsVideoCallEnabled { get; set; }
        public string LynxId { get; set; }

        public int? DictationStatusId { get; set; }
        public string DictationStatus { get; set; }
        
        public int? DictationTypeId { get; set; }
        public string PhoneNumber { get; set; }
        public long? PatientId { get; set; }
        public Header Header { get; set; }
        public DateTime? AppointmentEndDate { get; set; }
        public string PatientEmail { get; set; }
        public DateTime? DOB { get; set; }

        /// <summary>
        /// Row header text and row kind, set from outside and not filled from other members here.
        /// </summary>
        public string ItemcHeader { get; set; }
        public int type { get; set; }

        /// <summary>
        /// The status, type and location ids are non-nullable, so they read 0 when not set.
        /// </summary>
        public int AppointmentStatusId { get; set; }
        public string VirtualVisitStatus { get; set; }
        public int AppointmentTypeId { get; set; }
        public long PracticeLocationId { get; set; }
        public string CaseTypeName { get; set; }
        public string AccountNumber { get; set; }
    }
}
