/*
 * Carries the details of one scheduled surgery on an episode as settable properties with no logic.
 * Related records are nested object references that stay null until assigned. Ids and the
 * scheduled date are nullable, so an unset value reads null rather than zero.
 */
using System;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeSurgeryDetails
    {
        public int? Id { get; set; }
        public Surgery Surgery { get; set; }
        public ChiefComplaintBodyPart ChiefComplaintBodyPart { get; set; }
        public ChiefComplaintBodyPartSide ChiefComplaintBodyPartSide { get; set; }
        public Member Member { get; set; }
        public Location Location { get; set; }
        public DateTime? ScheduledDate { get; set; }
        public long? BookingSheetId { get; set; }
        public string BookingSheetPhyFileName { get; set; }
        public string BookingSheetFileName { get; set; }
        public int? EpisodeAudioTranscriptionId { get; set; }
        public int? DictationTypeId { get; set; }
        public long? EpisodeId { get; set; }
        public long? PatientId { get; set; }

    }
}
