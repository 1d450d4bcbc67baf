/*
 * Links a treatment id, an episode appointment id and a provider id, each a non-nullable int.
 */
using System;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class TreatmentProvider : APIResponse
    {
        public Int32 TreatmentId { get; set; }
        public Int32 EpisodeAppointmentId { get; set; }
        public Int32 ProviderId { get; set; }
    }
}
