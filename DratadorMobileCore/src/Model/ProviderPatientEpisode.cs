/*
 * One patient episode with its ids, optional accident date and case number, deriving from
 * APIResponse.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientEpisode : APIResponse
    {
        public long EpisodeId { get; set; }
        public DateTime? DOA { get; set; }
        public string CaseNumber { get; set; }
        public long PatientId { get; set; }
    }
}
