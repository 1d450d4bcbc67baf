/*
 * Holds Episode items in PatientEpisodes, which the constructor starts empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeList : APIResponse
    {
        public EpisodeList()
        {
            this.PatientEpisodes = new List<Episode>();
        }
        public List<Episode> PatientEpisodes { get; set; }
    }
}
